/*
 * Holds a serializable record for one named property of a POS machine, with a separate nullable
 * slot for each kind of value, and string-constant catalogs of property codes and task action
 * names. One code is built at run time by appending a journal number to a private base name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// IsReference = false makes DataContract serialization write the object by value, without
    /// preserving shared object references.
    /// </summary>
    [DataContract(IsReference = false)]
    public class PosMachinePropertyValue : BaseObject
    {
        public PosMachinePropertyValue()
            : base()
        {
            // A new record is stamped with the local clock time (DateTime.Now, not UTC).
            xModifiedDate = DateTime.Now;
        }

        #region Properties

        [DataMember()]
        public Guid PosMachineId { get; set; }

        [DataMember()]
        public DateTime xModifiedDate { get; set; }

        [DataMember()]
        public string Code { get; set; }

        [DataMember()]
        public string Name { get; set; }

        /// <summary>
        /// Each value kind has its own nullable slot, so any slot left unset serializes as null.
        /// </summary>
        [DataMember()]
        public bool? ValueBool { get; set; }

        [DataMember()]
        public string ValueString { get; set; }

        [DataMember()]
        public int? ValueInt { get; set; }

        [DataMember()]
        public double? ValueDouble { get; set; }

        [DataMember()]
        public DateTime? ValueDate { get; set; }

        #endregion
    }

    public class PosMachinePropertyCodes
    {
        public const string LastFinancialPeriodGrandTotalData = "LastFinancialPeriodGrandTotalData";
        public const string LastPeriodGrandTotalData = "LastPeriodGrandTotalData";
        public const string LastReceiptGrandTotalData = "LastReceiptGrandTotalData";
        public const string LastMonthPeriodGrandTotalData = "LastMonthPeriodGrandTotalData";
        public const string LastServicePeriodGrandTotalData = "LastServicePeriodGrandTotalData";
        public static string CaskBookAccountBalanceData(int journalNumber)
        {
            // For example, journalNumber 3 gives "CaskBookAccountBalanceData_3", so each journal
            // gets its own property code.
            return string.Format("{0}_{1}", C_CaskBookAccountBalanceData, journalNumber);
        }
        public const string LastReceiptDsSignature = "LastReceiptDsSignature";
        public const string LastNoteDsSignature = "LastNoteDsSignature";
        public const string LastBillDsSignature = "LastBillDsSignature";
        public const string LastProofDsSignature = "LastProofDsSignature";
        public const string LastPaymentDsSignature = "LastPaymentDsSignature";
        public const string LastDuplicataSignature = "LastDuplicataSignature";
        public const string LastArchiveSignature = "LastArchiveSignature";

        /// <summary>
        /// Private, so callers build this code only through CaskBookAccountBalanceData with a
        /// journal number.
        /// </summary>
        private const string C_CaskBookAccountBalanceData = "CaskBookAccountBalanceData";
    }

    public class PosTaskAction
    {
        public const string WebPost = "WebPost";
        public const string WebPostNetResto = "WebPostNetResto";
        public const string WebPostApaleo = "WebPostApaleo";
        public const string WebPostKillBills = "WebPostKillBills";
        public const string WebPatch = "WebPatch";
        public const string WebPut = "WebPut";

        /// <summary>
        /// Returns a new list on each call, in the order WebPost, WebPatch, WebPut, so callers may
        /// change it; WebPostNetResto, WebPostApaleo and WebPostKillBills are not included.
        /// </summary>
        public static List<string> GetAll()
        {
            var xList = new List<string>();
            xList.Add(WebPost);
            xList.Add(WebPatch);
            xList.Add(WebPut);
            return xList;
        }

    }

}
