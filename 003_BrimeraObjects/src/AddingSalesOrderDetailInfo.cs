/*
 * Holds what is needed to add one sales order detail: product, optional configuration id,
 * quantity, price data, three adjective slots and an error state. Product, ProductConfigurationId,
 * Qty and the adjective slots raise a change notification through the inherited
 * NotifyPropertyChanged, but only when the assigned value differs from the stored one.
 * ReOrderAdjectives rewrites the three slots in place, so it runs after they are filled.
 */
namespace Brimera.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public sealed class AddingSalesOrderDetailInfo : BaseObject
    {
        private Product _Product;
        private Guid? _ProductConfigurationId;
        private double _Qty;

        public Product Product
        {
            get { return _Product; }
            set
            {
                // Equal values are ignored, so reassigning the current product raises no
                // notification.
                if (_Product != value)
                {
                    _Product = value;
                    NotifyPropertyChanged("Product");
                }
            }
        }

        public Guid? ProductConfigurationId
        {
            get { return _ProductConfigurationId; }
            set
            {
                if (_ProductConfigurationId != value)
                {
                    _ProductConfigurationId = value;
                    NotifyPropertyChanged("ProductConfigurationId");
                }
            }
        }

        public double Qty
        {
            get { return _Qty; }
            set
            {
                // Exact double comparison: any difference, however small, counts as a change and
                // notifies.
                if (_Qty != value)
                {
                    _Qty = value;
                    NotifyPropertyChanged("Qty");
                }
            }
        }

        /// <summary>
        /// These auto-properties raise no change notification, unlike the properties above.
        /// </summary>
        public int PriceType { get; set; }
        public decimal UnitPrice { get; set; }
        public Boolean IsManualWeight { get; set; }
        public Boolean IsQtyFromScale { get; set; }

        private SelectableAdjective _Adjective1;
        public SelectableAdjective Adjective1
        {
            // Reading a slot never yields null: an empty SelectableAdjective is created on first
            // read, also after the setter stored null, and that creation notifies nothing.
            // ReOrderAdjectives depends on this when it reads .Adjective on every slot.
            get { if (_Adjective1 == null) _Adjective1 = new SelectableAdjective(); return _Adjective1; }
            set
            {
                if (_Adjective1 != value)
                {
                    _Adjective1 = value;
                    NotifyPropertyChanged("Adjective1");
                }
            }
        }

        private SelectableAdjective _Adjective2;
        public SelectableAdjective Adjective2
        {
            get { if (_Adjective2 == null) _Adjective2 = new SelectableAdjective(); return _Adjective2; }
            set
            {
                if (_Adjective2 != value)
                {
                    _Adjective2 = value;
                    NotifyPropertyChanged("Adjective2");
                }
            }
        }

        private SelectableAdjective _Adjective3;
        public SelectableAdjective Adjective3
        {
            get { if (_Adjective3 == null) _Adjective3 = new SelectableAdjective(); return _Adjective3; }
            set
            {
                if (_Adjective3 != value)
                {
                    _Adjective3 = value;
                    NotifyPropertyChanged("Adjective3");
                }
            }
        }

        public Guid? ParentSalesOrderDetailId { get; set; }
        public Boolean IsAdjectiveSelected { get; set; }
        public String GuestName { get; set; }

        /// <summary>
        /// Drops slots whose Adjective is null, then packs the rest into Adjective1 onward, ordered
        /// by CategoryIndex and then Adjective.Index; each reassignment goes through the setters
        /// and so notifies.
        /// </summary>
        public void ReOrderAdjectives()
        {
            List<SelectableAdjective> adjectivesWithoutNone = new List<SelectableAdjective>();
            if (Adjective1.Adjective != null)
                adjectivesWithoutNone.Add(Adjective1);
            if (Adjective2.Adjective != null)
                adjectivesWithoutNone.Add(Adjective2);
            if (Adjective3.Adjective != null)
                adjectivesWithoutNone.Add(Adjective3);

            // No filled slots: nothing is moved and the empty placeholders stay as they are.
            if (adjectivesWithoutNone.Count == 0)
                return;
            // One filled slot needs no sorting; it moves to Adjective1 and the other two are
            // cleared, to be recreated empty on next read.
            if (adjectivesWithoutNone.Count == 1)
            {
                Adjective1 = adjectivesWithoutNone[0];
                Adjective2 = null;
                Adjective3 = null;
                return;
            }

            // CategoryIndex counts the items whose category differs from the first item's, since
            // category is set once and never updated. Categories A, B, B give 0, 1, 2, keeping
            // slot order; A, B, A give 0, 1, 1, so the last two are ordered by Adjective.Index.
            int categoryIndex = 0;
            string category = null;

	        foreach (SelectableAdjective it in adjectivesWithoutNone) 
	        {
	            if (category == null)
	                category = it.Adjective.Category;
	            if (category != it.Adjective.Category)
	                ++categoryIndex;
	            it.CategoryIndex = categoryIndex;
	        }

            // LINQ orderby is stable, so items equal on both keys keep their slot order.
            SelectableAdjective[] orderedAdjectives = (from it in adjectivesWithoutNone
                                        orderby it.CategoryIndex, it.Adjective.Index
                                        select it).ToArray();

            // All slots are cleared first so that, with two items, Adjective3 ends up null rather
            // than keeping its old value.
            Adjective1 = null; Adjective2 = null; Adjective3 = null;
            if (orderedAdjectives.Length < 1) return;
            Adjective1 = orderedAdjectives[0];
            if (orderedAdjectives.Length < 2) return;
            Adjective2 = orderedAdjectives[1];
            if (orderedAdjectives.Length < 3) return;
            Adjective3 = orderedAdjectives[2];
        }

        public bool IsInError { get; set; }

        public string ErrorMessage { get; set; }
    }
}
