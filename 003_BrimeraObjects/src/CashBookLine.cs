/*
 * Holds one line of balances per payment type, with a derived drawer total computed as
 * InitialValue + ReportValue + InOutValue. Value and TransferValue are carried but take no part in
 * that total. Only InitialValue raises a change notification; the other properties are plain
 * auto-properties and change silently.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// On représente les mouvements correspondants au grand livre soit il y a la méthode :
    /// <para>INITIAL_VALUE(_) + SUM(INOUTS)(+/-)+SUM(REPORTS)(+/-)</para>
    /// </summary>
    [DataContract]
    public class CashBookLine : BaseObject
    {  
        #region Type
        [DataMember]
        public string Type { get; set; }
        #endregion
        
        #region Value
        [DataMember]
        public decimal Value { get; set; }
        #endregion

        #region xModifiedDate
        [DataMember]
        public DateTime? xModifiedDate { get; set; }
        #endregion

        #region LastCashBookMovementDate
        [DataMember]
        public DateTime? LastCashBookMovementDate { get; set; }
        #endregion

        #region LastCashFundMovementDate
        [DataMember]
        public DateTime? LastCashFundMovementDate { get; set; }
        #endregion
               
        #region xModifiedBy
        [DataMember]
        public string xModifiedBy { get; set; }
        #endregion
 
        #region InitialValue
        private decimal _InitialValue;
        [DataMember]
        public decimal InitialValue
        {
            get { return _InitialValue; }
            set
            {
                if (_InitialValue != value)
                {
                    _InitialValue = value;
                    NotifyPropertyChanged(nameof(InitialValue));
                }
            }
        }
        #endregion

        #region TransferValue
        [DataMember]
        public decimal TransferValue { get; set; }
        #endregion
    
        #region InOutValue
        [DataMember]
        public decimal InOutValue { get; set; }
        #endregion

        #region ReportValue
        /// <summary>
        /// Without DataMember this is skipped by data contract serialization and also by Json.NET,
        /// which honours DataContract, so after a round trip it reads 0.
        /// </summary>
        public decimal ReportValue { get; set; }
        #endregion

        #region CashDrawerValue
        public decimal CashDrawerValue
        {
            // Recomputed on each read and not serialized: InitialValue 200, ReportValue -15 and
            // InOutValue 40 give 225.
            get { return InitialValue + ReportValue + InOutValue; }
        }
        #endregion

    }
}
