using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Brimera.Objects.CashDro
{
    /// <summary>
    /// CashDro Data
    /// </summary>
    public class CashDroData
    {
        /// <summary>
        /// Null or empty input gives an empty object with null members instead of throwing.
        /// </summary>
        public static CashDroData Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
            {
                var tmpRes = JsonConvert.DeserializeObject<CashDroData>(dataInJson);
                return tmpRes;
            }
            else
                return new CashDroData();
        }

        public static string Serialize(CashDroData result)
        {
            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// Returns the JSON form, so logging an instance shows its full content.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }

        /// <summary>
        /// Operation Parameters
        /// </summary>
        public Operation operation { get; set; }

        /// <summary>
        /// Devices & Pieces
        /// </summary>
        public List<Device> devices { get; set; }

        /// <summary>
        /// A string, unlike the boolean flag beside it; both come as sent by the machine.
        /// </summary>
        public string withError { get; set; }

        public bool withErrorMRX { get; set; }
    }

    /// <summary>
    /// Operation Parameters
    /// </summary>
    public class Operation
    {
        /// <summary>
        /// Identifier of the operation
        /// </summary>
        public string operationid { get; set; }

        /// <summary>
        /// Lot identifier
        /// </summary>
        public string batchid { get; set; }

        /// <summary>
        /// Can be .
        ///Finished
        ///Error
        /// </summary>
        public string state { get; set; }

        /// <summary>
        /// Indicates if there are some notes inputting in operation
        /// </summary>
        public string payInProgress { get; set; }

        /// <summary>
        /// Indicates if there are some notes removing from the boxes in operation
        /// </summary>
        public string payOutProgress { get; set; }

        /// <summary>
        /// Operation total value to deposit or withdraw
        /// </summary>
        public int? total { get; set; }

        /// <summary>
        /// Operation total in value
        /// </summary>
        public int? totalin { get; set; }

        /// <summary>
        /// Operation total out value
        /// </summary>
        public int? totalout { get; set; }

        /// <summary>
        /// Type of operation.Can be .
        ///Deposit
        ///Remove
        ///Cash Out
        ///Verify
        ///Change
        ///Refill
        ///Emptied
        ///Swap
        ///Stack
        ///FallBack
        ///EmergencyStopUnknownCassetteError
        ///Simulated
        ///PickUpCheque
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// Operation date (yyyy.MM.dd)
        /// </summary>
        public string datefinish { get; set; }

        /// <summary>
        /// Operation hour (HH.mm.ssZ)
        /// </summary>
        public string hourfinish { get; set; }

        /// <summary>
        /// Indicates if the change is available in the machine in order to do the operation
        /// </summary>
        public string amountchangenotavailable { get; set; }

        /// <summary>
        /// Rounded value
        /// </summary>
        public string totalrounded { get; set; }

        /// <summary>
        /// Error description if there is something wrong in doing the operation
        /// </summary>
        public string error { get; set; }

        /// <summary>
        /// ID of the POS that update the status of the operation
        /// </summary>
        public string posuser { get; set; }

        /// <summary>
        /// ID of the POS
        /// </summary>
        public string posid { get; set; }

        /// <summary>
        /// With progressTotal, these report how far an operation has advanced.
        /// </summary>
        public int? progressPartial { get; set; }

        public int? progressTotal { get; set; }

        /// <summary>
        /// ID Alias
        /// </summary>
        public string aliasid { get; set; }

        public string canceled { get; set; }

        public string userId { get; set; }

        public string userName { get; set; }

        public int? roundValue { get; set; }

        public string finalStatus { get; set; }
    }

    /// <summary>
    /// One denomination within a device; counts arrive as strings, so callers parse them.
    /// </summary>
    public class Piece
    {
        /// <summary>
        /// Nominal of the note
        /// </summary>
        public string value { get; set; }

        /// <summary>
        /// ISO 4217 currency code
        /// </summary>
        public string currencyid { get; set; }

        /// <summary>
        /// Number of unit piece in cassette
        /// </summary>
        public string unitsincassette { get; set; }

        /// <summary>
        /// Number of unit piece in recycler box
        /// </summary>
        public string unitsinrecycler { get; set; }

        /// <summary>
        /// Number of unit piece to doing out operation from cassette
        /// </summary>
        public string unitsoutcassette { get; set; }

        /// <summary>
        /// Number of unit piece to doing out operation from recycler box
        /// </summary>
        public string unitsoutrecycler { get; set; }

        /// <summary>
        /// Number total of unit piece to doing out or in operation
        /// </summary>
        public string unitstransferred { get; set; }

        /// <summary>
        /// Conversion rate between actual currency and notes currency if is different
        /// </summary>
        public string exchangerate { get; set; }

        /// <summary>
        /// Start level of filling of the box of the notes for top renewal if enabled
        /// </summary>
        public string startlevelrecycler { get; set; }

        /// <summary>
        /// Start level of filling of the cassette of the notes for top renewal if enabled
        /// </summary>
        public string startlevelcassette { get; set; }

        /// <summary>
        /// Finish level of filling of the box of the notes for top renewal if enabled
        /// </summary>
        public string finishlevelrecycler { get; set; }

        /// <summary>
        /// Finish level of filling of the cassette of the notes for top renewal if enabled
        /// </summary>
        public string finishlevelcassette { get; set; }

        /// <summary>
        /// Initials
        /// </summary>
        public string initials { get; set; }

        /// <summary>
        /// Initials front
        /// </summary>
        public string initialsfront { get; set; }

        /// <summary>
        /// Status of transaction if it's done or it's rejected
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// Hexa images
        /// </summary>
        public string Image { get; set; }
    }

    /// <summary>
    /// A cash handling unit in the machine with its denomination list; pieces may be null.
    /// </summary>
    public class Device
    {
        public string type { get; set; }

        public string state { get; set; }

        /// <summary>
        /// Total piece in
        /// </summary>
        public string totalin { get; set; }

        /// <summary>
        /// Total piece out
        /// </summary>
        public string totalout { get; set; }

        public List<Piece> pieces { get; set; }
    }
}
