/*
 * Holds a product's stock record: quantity on hand, low and maximum thresholds, integer codes for
 * the actions to take at low stock and out of stock, and four groups of inventory count fields. It
 * extends BaseObject, and each notifying setter calls NotifyPropertyChanged only when the new
 * value differs from the stored one. Setters also raise the names of computed properties that
 * depend on them. The action codes are resolved through the LowLevelActionObject and
 * OutOfStockActionObject lookup tables defined below, which fall back to None for unknown codes.
 * QtyToRefill derives a restock amount from MaxLevel, LowLevel and QtyInStock. ProductInStockLine
 * is a separate flat serializable row.
 */
using System;
using System.Collections.Generic;
using Brimera.ApplicationObjects;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Only members marked DataMember are serialized by DataContractSerializer. The computed
    /// properties IsLowLevelPositive, LowLevelActionObject, OutOfStockActionObject and QtyToRefill
    /// are recalculated after loading, not stored.
    /// </summary>
    [DataContract]
    public class ProductInStock : BaseObject
    {
        /// <summary>
        /// Static and readonly, so it is shared by all instances and cannot be reassigned after
        /// type initialization.
        /// </summary>
        public static readonly string FilePrefix = "PIS_";

        #region Field declaration

        /// <summary>
        /// Backing fields for the notifying properties below; writing them directly bypasses
        /// NotifyPropertyChanged and the dependent-property notifications.
        /// </summary>
        private decimal _QtyInStock;
        private decimal _LowLevel;
        private Int32 _LowLevelAction;
        private Int32 _OutOfStockAction;
        private String _Comment;
        private decimal _MaxLevel;
        /// <summary>
        /// The inventory fields come in groups of quantity, date and comment. Nullable types let a
        /// group with no recorded count stay null, which is different from a count of zero.
        /// </summary>
        private decimal? _LastInventoryQty;
        private DateTime? _LastInventoryDate;
        private decimal? _LastLastInventoryQty;
        private DateTime? _LastLastInventoryDate;
        private String _LastInventoryComment;
        private String _LastLastInventoryComment;

        private decimal? _LastLastLastInventoryQty;
        private DateTime? _LastLastLastInventoryDate;
        private String _LastLastLastInventoryComment;

        private decimal? _LastLastLastLastInventoryQty;
        private DateTime? _LastLastLastLastInventoryDate;
        private String _LastLastLastLastInventoryComment;

        #endregion // Field declaration

        /// <summary>
        /// All values start at their defaults: zero amounts, action code 0 (which resolves to None
        /// for both tables) and null inventory fields.
        /// </summary>
        public ProductInStock()
            : base()
        {

        }
        /// <summary>
        /// xModifiedDate, ProductId and PendingOrdersQty are auto-properties, so changing them
        /// raises no change notification.
        /// </summary>
        [DataMember]
        public DateTime xModifiedDate { get; set; }
        [DataMember]
        public Guid ProductId { get; set; }
        [DataMember]
        public decimal PendingOrdersQty { get; set; }
        [DataMember]
        public decimal QtyInStock
        {
            get
            {
                return _QtyInStock;
            }
            set
            {
                // The equality guard means assigning the current quantity again raises no event.
                if (_QtyInStock != value)
                {
                    _QtyInStock = value;
                    NotifyPropertyChanged("QtyInStock");
                }
            }
        }
        [DataMember]
        public decimal LowLevel
        {
            get
            {
                return _LowLevel;
            }
            set
            {
                if (_LowLevel != value)
                {
                    _LowLevel = value;
                    NotifyPropertyChanged("LowLevel");
                    // IsLowLevelPositive has no setter and is computed from LowLevel, so listeners
                    // are told it may have changed whenever LowLevel changes.
                    NotifyPropertyChanged("IsLowLevelPositive");
                }
            }
        }
        public bool IsLowLevelPositive
        {
            get
            {
                // The comparison is strict: a LowLevel of 0 or any negative value gives false.
                return LowLevel > decimal.Zero;
            }
        }
        [DataMember]
        public Int32 LowLevelAction
        {
            get
            {
                return _LowLevelAction;
            }
            set
            {
                if (_LowLevelAction != value)
                {
                    _LowLevelAction = value;
                    NotifyPropertyChanged("LowLevelAction");
                    // The object view is derived from this code, so its name is raised as well,
                    // keeping bound displays in step.
                    NotifyPropertyChanged("LowLevelActionObject");
                }
            }
        }
        public LowLevelActionObject LowLevelActionObject
        {
            // Resolved again on every read. An unknown code such as 7 yields
            // LowLevelActionObject.None rather than null.
            get { return LowLevelActionObject.GetByCode(LowLevelAction); }
        }
        [DataMember]
        public Int32 OutOfStockAction
        {
            get
            {
                return _OutOfStockAction;
            }
            set
            {
                if (_OutOfStockAction != value)
                {
                    _OutOfStockAction = value;
                    NotifyPropertyChanged("OutOfStockAction");
                    // OutOfStockActionObject depends on this code, so it is announced alongside
                    // it.
                    NotifyPropertyChanged("OutOfStockActionObject");
                }
            }
        }

        public OutOfStockActionObject OutOfStockActionObject
        {
            // Only codes 0 and 1 exist in that table, so a stored code of 2 reads back as None.
            get { return OutOfStockActionObject.GetByCode(OutOfStockAction); }
        }

        [DataMember]
        public String Comment
        {
            get
            {
                return _Comment;
            }
            set
            {
                // String inequality compares contents, so assigning an equal string raises
                // nothing, while null and an empty string count as different.
                if (_Comment != value)
                {
                    _Comment = value;
                    NotifyPropertyChanged("Comment");
                }
            }
        }
        [DataMember]
        public decimal MaxLevel
        {
            get
            {
                return _MaxLevel;
            }
            set
            {
                if (_MaxLevel != value)
                {
                    _MaxLevel = value;
                    NotifyPropertyChanged("MaxLevel");
                }
            }
        }
        [DataMember]
        public decimal? LastInventoryQty
        {
            get
            {
                return _LastInventoryQty;
            }
            set
            {
                // Lifted nullable comparison: null compared with null is equal, and null compared
                // with a number is different, so clearing a recorded count to null does notify.
                if (_LastInventoryQty != value)
                {
                    _LastInventoryQty = value;
                    NotifyPropertyChanged("LastInventoryQty");
                }
            }
        }
        [DataMember]
        public DateTime? LastInventoryDate
        {
            get
            {
                return _LastInventoryDate;
            }
            set
            {
                // The same nullable rule applies here: going from a date to null, or from null to
                // a date, raises the event.
                if (_LastInventoryDate != value)
                {
                    _LastInventoryDate = value;
                    NotifyPropertyChanged("LastInventoryDate");
                }
            }
        }
        [DataMember]
        public decimal? LastLastInventoryQty
        {
            get
            {
                return _LastLastInventoryQty;
            }
            set
            {
                if (_LastLastInventoryQty != value)
                {
                    _LastLastInventoryQty = value;
                    NotifyPropertyChanged("LastLastInventoryQty");
                }
            }
        }
        [DataMember]
        public DateTime? LastLastInventoryDate
        {
            get
            {
                return _LastLastInventoryDate;
            }
            set
            {
                if (_LastLastInventoryDate != value)
                {
                    _LastLastInventoryDate = value;
                    NotifyPropertyChanged("LastLastInventoryDate");
                }
            }
        }
        [DataMember]
        public String LastInventoryComment
        {
            get
            {
                return _LastInventoryComment;
            }
            set
            {
                // Each comment field follows the same guard as Comment, comparing by string
                // contents.
                if (_LastInventoryComment != value)
                {
                    _LastInventoryComment = value;
                    NotifyPropertyChanged("LastInventoryComment");
                }
            }
        }
        [DataMember]
        public String LastLastInventoryComment
        {
            get
            {
                return _LastLastInventoryComment;
            }
            set
            {
                if (_LastLastInventoryComment != value)
                {
                    _LastLastInventoryComment = value;
                    NotifyPropertyChanged("LastLastInventoryComment");
                }
            }
        }

        /// <summary>
        /// Third group of inventory fields. Its setters only store and notify; nothing here moves
        /// values between groups.
        /// </summary>
        [DataMember]
        public decimal? LastLastLastInventoryQty
        {
            get
            {
                return _LastLastLastInventoryQty;
            }
            set
            {
                if (_LastLastLastInventoryQty != value)
                {
                    _LastLastLastInventoryQty = value;
                    NotifyPropertyChanged("LastLastLastInventoryQty");
                }
            }
        }
        [DataMember]
        public DateTime? LastLastLastInventoryDate
        {
            get
            {
                return _LastLastLastInventoryDate;
            }
            set
            {
                if (_LastLastLastInventoryDate != value)
                {
                    _LastLastLastInventoryDate = value;
                    NotifyPropertyChanged("LastLastLastInventoryDate");
                }
            }
        }
        [DataMember]
        public String LastLastLastInventoryComment
        {
            get
            {
                return _LastLastLastInventoryComment;
            }
            set
            {
                if (_LastLastLastInventoryComment != value)
                {
                    _LastLastLastInventoryComment = value;
                    NotifyPropertyChanged("LastLastLastInventoryComment");
                }
            }
        }

        /// <summary>
        /// Fourth group of inventory fields, with the same guard-and-notify setters as the others.
        /// </summary>
        [DataMember]
        public decimal? LastLastLastLastInventoryQty
        {
            get
            {
                return _LastLastLastLastInventoryQty;
            }
            set
            {
                if (_LastLastLastLastInventoryQty != value)
                {
                    _LastLastLastLastInventoryQty = value;
                    NotifyPropertyChanged("LastLastLastLastInventoryQty");
                }
            }
        }
        [DataMember]
        public DateTime? LastLastLastLastInventoryDate
        {
            get
            {
                return _LastLastLastLastInventoryDate;
            }
            set
            {
                if (_LastLastLastLastInventoryDate != value)
                {
                    _LastLastLastLastInventoryDate = value;
                    NotifyPropertyChanged("LastLastLastLastInventoryDate");
                }
            }
        }
        [DataMember]
        public String LastLastLastLastInventoryComment
        {
            get
            {
                return _LastLastLastLastInventoryComment;
            }
            set
            {
                if (_LastLastLastLastInventoryComment != value)
                {
                    _LastLastLastLastInventoryComment = value;
                    NotifyPropertyChanged("LastLastLastLastInventoryComment");
                }
            }
        }



        /// <summary>
        /// Computed only when read, and no setter announces a change to it. Example: MaxLevel 50,
        /// LowLevel 10, QtyInStock 4 gives 46. With QtyInStock 10 it gives 0, because stock is not
        /// below LowLevel.
        /// </summary>
        public decimal QtyToRefill
        {
            get
            {
                // A MaxLevel of zero or less means no refill amount is computed: the result is 0
                // whatever the stock.
                if (MaxLevel > decimal.Zero)
                {
                    // Refills up to MaxLevel rather than just up to LowLevel. A negative stock
                    // raises the amount; for example, MaxLevel 50 and QtyInStock -5 give 55.
                    if (QtyInStock < LowLevel) return MaxLevel - QtyInStock;
                    else return decimal.Zero;
                }
                else
                {
                    return decimal.Zero;
                }
            }
        }
    }

    /// <summary>
    /// Fixed table of five low-level actions. Each entry pairs an integer code, as stored in
    /// ProductInStock.LowLevelAction, with a display name. Lookups hand back these same shared
    /// instances.
    /// </summary>
    public class LowLevelActionObject
    {
        /// <summary>
        /// Code 0 is the fallback that GetByCode and GetByName return when nothing matches.
        /// </summary>
        public static LowLevelActionObject None = new LowLevelActionObject() { Code = 0, Name = "NE RIEN FAIRE" };
        public static LowLevelActionObject NoSold = new LowLevelActionObject() { Code = 1, Name = "INTERDIRE LA VENTE" };
        public static LowLevelActionObject Refill = new LowLevelActionObject() { Code = 2, Name = "RECAVER" };
        public static LowLevelActionObject Manufacture = new LowLevelActionObject() { Code = 3, Name = "PRODUIRE" };
        public static LowLevelActionObject OrderToSupplier = new LowLevelActionObject() { Code = 4, Name = "COMMANDER" };
        /// <summary>
        /// Stays null until LowLevelActions is first read, which fills it.
        /// </summary>
        private static List<LowLevelActionObject> S_LowLevelActions;
        /// <summary>
        /// Linear scan in list order that returns the first entry with a matching code; it returns
        /// None rather than null on a miss.
        /// </summary>
        public static LowLevelActionObject GetByCode(Int32 code)
        {
            foreach (LowLevelActionObject i in LowLevelActions)
            {
                if (i.Code == code) return i;
            }
            return None;
        }
        /// <summary>
        /// Matching uses string ==, so it is exact and case-sensitive; any text differing from a
        /// stored Name falls back to None.
        /// </summary>
        public static LowLevelActionObject GetByName(string name)
        {
            foreach (LowLevelActionObject i in LowLevelActions)
            {
                if (i.Name == name) return i;
            }
            return None;
        }
        /// <summary>
        /// Built once on first use, holding every low-level action in code order.
        /// </summary>
        public static IEnumerable<LowLevelActionObject> LowLevelActions
        {
            get
            {
                // The list holds the same static instances as the public fields, so results can be
                // compared by reference with None, Refill and the others.
                if (S_LowLevelActions == null)
                {
                    S_LowLevelActions = new List<LowLevelActionObject>();
                    S_LowLevelActions.Add(None);
                    S_LowLevelActions.Add(NoSold);
                    S_LowLevelActions.Add(Refill);
                    S_LowLevelActions.Add(Manufacture);
                    S_LowLevelActions.Add(OrderToSupplier);
                }
                return S_LowLevelActions;
            }
        }
        public Int32 Code { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Same lookup pattern as LowLevelActionObject, but with only two entries, codes 0 and 1.
    /// </summary>
    public class OutOfStockActionObject
    {
        public static OutOfStockActionObject None = new OutOfStockActionObject() { Code = 0, Name = "NE RIEN FAIRE" };
        public static OutOfStockActionObject NoSold = new OutOfStockActionObject() { Code = 1, Name = "INTERDIRE LA VENTE" };
        private static List<OutOfStockActionObject> S_OutOfStockActions;
        /// <summary>
        /// Scans both entries and returns None for any code other than 1, including negative codes.
        /// </summary>
        public static OutOfStockActionObject GetByCode(Int32 code)
        {
            foreach (OutOfStockActionObject i in OutOfStockActions)
            {
                if (i.Code == code) return i;
            }
            return None;
        }
        public static OutOfStockActionObject GetByName(string name)
        {
            foreach (OutOfStockActionObject i in OutOfStockActions)
            {
                if (i.Name == name) return i;
            }
            return None;
        }
        public static IEnumerable<OutOfStockActionObject> OutOfStockActions
        {
            get
            {
                // Filled on first read with None and then NoSold; GetByCode and GetByName scan it
                // in that order.
                if (S_OutOfStockActions == null)
                {
                    S_OutOfStockActions = new List<OutOfStockActionObject>();
                    S_OutOfStockActions.Add(None);
                    S_OutOfStockActions.Add(NoSold);
                }
                return S_OutOfStockActions;
            }
        }
        public Int32 Code { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Flat row of code, name and quantity with no change notification and no link back to
    /// ProductInStock or its ProductId.
    /// </summary>
    [DataContract]
    public class ProductInStockLine
    {
        public ProductInStockLine()
        {
        }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public decimal QtyInStock { get; set; }
    }
}
