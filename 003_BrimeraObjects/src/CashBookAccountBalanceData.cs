/*
 * Groups CashBookLine rows for one drawer code and journal number and exposes sums over them.
 * Serialization uses Json.NET directly; because the class carries DataContract, only DataMember
 * properties are written, so the computed sums and CashFundDetails are left out. Value,
 * ReportValue, InitialValue and InOutValue each sum one column across Details, and CashDrawerValue
 * combines three of those. CashFundDetails is built from Details on first read and then cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [DataContract]
    public class CashBookAccountBalanceData : BaseObject
    {
        private string _CashDrawerCode;
        private int _JournalNumber;
        private List<CashBookLine> _Details;
        /// <summary>
        /// Filled once on first read and never rebuilt, so replacing Details afterwards leaves this
        /// cache holding lines from the earlier list.
        /// </summary>
        private List<CashBookLine> _CashFundDetails;


        /// <summary>
        /// Null or empty text gives a new instance whose Details is an empty list.
        /// </summary>
        public static CashBookAccountBalanceData Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<CashBookAccountBalanceData>(dataInJson);
            return new CashBookAccountBalanceData();
        }
        
        public static string Serialize(CashBookAccountBalanceData data)
        {
            return JsonConvert.SerializeObject(data);
        }

        /// <summary>
        /// Details starts as an empty list because every sum below enumerates it directly.
        /// </summary>
        public CashBookAccountBalanceData()
        {
            _Details = new List<CashBookLine>();
        }

        [DataMember]
        public string CashDrawerCode
        {
            get { return _CashDrawerCode; }
            set
            {
                if (_CashDrawerCode != value)
                {
                    _CashDrawerCode = value;
                    NotifyPropertyChanged(nameof(CashDrawerCode));
                }
            }
        }

        [DataMember]
        public int JournalNumber
        {
            get { return _JournalNumber; }
            set
            {
                if (_JournalNumber != value)
                {
                    _JournalNumber = value;
                    NotifyPropertyChanged(nameof(JournalNumber));
                }
            }
        }

        [DataMember]
        public DateTime xModifiedDate { get; set; }

        [DataMember]
        public string xModifiedUserLogin { get; set; }

        [DataMember]
        public string xModifiedPosMachineName { get; set; }

        [DataMember]
        public List<CashBookLine> Details
        {
            get { return _Details; }
            set
            {
                if (_Details != value)
                {
                    _Details = value;
                    NotifyPropertyChanged(nameof(Details));
                }
            }
        }

        /// <summary>
        /// The first read scans Details and keeps the first line whose Type is exactly "ESP". The
        /// break stops after one match, so the list holds zero or one line.
        /// </summary>
        public List<CashBookLine> CashFundDetails
        {
            get
            {
                if(_CashFundDetails == null)
                {
                    _CashFundDetails = new List<CashBookLine>();
                    foreach (CashBookLine it in Details)
                    {
                        if(it.Type == "ESP")
                        {
                            _CashFundDetails.Add(it);
                            break;
                        }
                    }
                }
                return _CashFundDetails; 
            }
        }

        public decimal Value
        {
            // DefaultIfEmpty supplies a single 0 for an empty list, so the sum is 0 rather than
            // coming from an empty sequence.
            get { return _Details.Select(it => it.Value).DefaultIfEmpty().Sum(); }
        }

        public decimal ReportValue
        {
            get { return _Details.Select(it => it.ReportValue).DefaultIfEmpty().Sum(); }
        }

        public decimal InitialValue
        {
            get { return _Details.Select(it => it.InitialValue).DefaultIfEmpty().Sum(); }
        }

        public decimal CashDrawerValue
        {
            // Value and TransferValue are not part of this total: InitialValue 100, InOutValue -20
            // and ReportValue 35 give 115.
            get { return InitialValue + InOutValue + ReportValue;  }
        }

        public decimal InOutValue
        {
            get { return _Details.Select(it => it.InOutValue).DefaultIfEmpty().Sum(); }
        }
    }
}
