/*
 * Groups cash drawer control entries for one report section. The static Fill routes each entry by
 * its Type code into one of four named slots (out, in, lost, extra) or into the
 * CashDrawerControlItems array, and can then replace codes with payment type labels. Routing
 * compares the raw codes, so within one call it always happens before any relabeling. Total adds
 * up the UserValue of everything held, and the four Is...Null flags report which slots are empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Brimera.Common;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    [DataContract]
    public class CashControlReportItem : ReportItem 
    {
        /// <summary>
        /// Fills the given report item in place. A later entry with the same slot code replaces an
        /// earlier one, so with two SORTIE entries only the last is kept. Slots whose code is
        /// absent from the list are not cleared and keep whatever they held before. A null list
        /// throws on the foreach.
        /// </summary>
        public static void Fill(CashControlReportItem cashControlReportItem, List<CashDrawerControlItem> cashDrawerControlItems, bool convertTypeToPaymentTypeLabel)
        {
            List<CashDrawerControlItem> otherItems = new List<CashDrawerControlItem>();
            foreach (CashDrawerControlItem cashDrawerControlItem in cashDrawerControlItems)
            {
                if (cashDrawerControlItem.Type == "SORTIE")
                {
                    cashControlReportItem.OutCashDrawerControlItem = cashDrawerControlItem;
                }
                else if (cashDrawerControlItem.Type == "ENTREE")
                {
                    cashControlReportItem.InCashDrawerControlItem = cashDrawerControlItem;
                }
                else if (cashDrawerControlItem.Type == "PERTE")
                {
                    cashControlReportItem.LostCashDrawerControlItem = cashDrawerControlItem;
                }
                else if (cashDrawerControlItem.Type == "EXCEDENT")
                {
                    cashControlReportItem.ExtraCashDrawerControlItem = cashDrawerControlItem;
                }
                else
                {
                    otherItems.Add(cashDrawerControlItem);
                }
            }
            // Unmatched entries keep their input order; the array replaces any previous one and is
            // empty, not null, when every entry went to a slot.
            cashControlReportItem.CashDrawerControlItems = otherItems.ToArray();


            // Relabeling changes Type on the very objects passed in, so anyone holding those
            // entries sees the labels too. Only the remaining entries and the lost and extra slots
            // are relabeled; the in and out slots keep their codes.
            if (convertTypeToPaymentTypeLabel)
            {
                foreach (CashDrawerControlItem cashDrawerControlItem in cashControlReportItem.CashDrawerControlItems)
                {
                    cashDrawerControlItem.Type = PaymentType.GetPaymentTypeLabel(cashDrawerControlItem.Type);
                }
                if (cashControlReportItem.LostCashDrawerControlItem != null)
                    cashControlReportItem.LostCashDrawerControlItem.Type = PaymentType.GetPaymentTypeLabel(cashControlReportItem.LostCashDrawerControlItem.Type);
                if (cashControlReportItem.ExtraCashDrawerControlItem != null)
                    cashControlReportItem.ExtraCashDrawerControlItem.Type = PaymentType.GetPaymentTypeLabel(cashControlReportItem.ExtraCashDrawerControlItem.Type);       
            }
        }

        public CashControlReportItem() { }

        public CashControlReportItem(string title)
        {
            _Title = title;
        }

        private string _Title;
        [DataMember]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        [DataMember]
        public CashDrawerControlItem[] CashDrawerControlItems { get; set; }

        [DataMember]
        public CashDrawerControlItem LostCashDrawerControlItem { get; set; }

        [DataMember]
        public CashDrawerControlItem ExtraCashDrawerControlItem { get; set; }

        [DataMember]
        public CashDrawerControlItem OutCashDrawerControlItem { get; set; }

        [DataMember]
        public CashDrawerControlItem InCashDrawerControlItem { get; set; }

        /// <summary>
        /// Sums UserValue over the remaining entries and all four slots, skipping null slots and
        /// entries whose UserValue has no value. For example, remaining entries of 100 and 50, an
        /// in slot of 20 and a lost slot with no UserValue give 170. Values are added as stored, so
        /// any sign comes from the data. Recomputed on every read and not serialized, having no
        /// DataMember.
        /// </summary>
        public decimal Total 
        { 
            get
            {
                decimal total = 0;
                if (CashDrawerControlItems != null)
                {
                    foreach (CashDrawerControlItem cashDrawerControlItem in CashDrawerControlItems)
                    {
                        if(cashDrawerControlItem.UserValue.HasValue)
                            total += cashDrawerControlItem.UserValue.Value;
                    }
                }
                if (InCashDrawerControlItem != null)
                {
                    if(InCashDrawerControlItem.UserValue.HasValue)
                        total += InCashDrawerControlItem.UserValue.Value;
                }
                if (LostCashDrawerControlItem != null)
                {
                    if(LostCashDrawerControlItem.UserValue.HasValue)
                        total += LostCashDrawerControlItem.UserValue.Value;
                }
                if (ExtraCashDrawerControlItem != null)
                {
                    if(ExtraCashDrawerControlItem.UserValue.HasValue)
                        total += ExtraCashDrawerControlItem.UserValue.Value;
                }
                if (OutCashDrawerControlItem != null)
                {
                    if(OutCashDrawerControlItem.UserValue.HasValue)
                        total += OutCashDrawerControlItem.UserValue.Value;
                }
                return total;
            }
        }

        /// <summary>
        /// These four flags are true when the matching slot is empty, which includes slots Fill
        /// never set.
        /// </summary>
        public bool IsLostNull
        {
            get { return LostCashDrawerControlItem == null; }
        }

        public bool IsExtraNull
        {
            get { return ExtraCashDrawerControlItem == null; }
        }

        public bool IsInNull
        {
            get { return InCashDrawerControlItem == null; }
        }

        public bool IsOutNull
        {
            get { return OutCashDrawerControlItem == null; }
        }
    }
}
