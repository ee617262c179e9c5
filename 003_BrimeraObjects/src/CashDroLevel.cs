/*
 * A single level entry read from JSON with Json.NET, with counters and limits held as integers and
 * flags, state and image kept as text.
 */
using System;

using Newtonsoft.Json;

namespace Brimera.Objects
{
    public class CashDroLevel
    {
        //-------------------------------------------
        public static CashDroLevel[] Deserialize(string dataInJson)
        {
            // Null or empty text gives an empty array rather than null, so callers can loop over
            // the result of empty input without a null check.
            if (!string.IsNullOrEmpty(dataInJson))
            {
                var result = JsonConvert.DeserializeObject<CashDroLevel[]>(dataInJson);

                return result;
            }
            else return new CashDroLevel[0];
        }
        //-------------------------------------------
        public String CurrencyId { get; set; }
        public int Value { get; set; }
        public String Type { get; set; }
        public String Destination { get; set; }
        public int MinLevel { get; set; }
        public int MaxLevel { get; set; }
        public int MaxLevelTemp { get; set; }
        public int DepositLevel { get; set; }
        public int DepositLevelTemp { get; set; }
        public int MaxPiecesExchange { get; set; }
        public int MaxPiecesChange { get; set; }
        public int MaxPiecesCancel { get; set; }
        public String IsChargeable { get; set; }
        public String State { get; set; }
        public String Image { get; set; }
        public int LevelRecycler { get; set; }
        public int LevelCasete { get; set; }
    }
}
