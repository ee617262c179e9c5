/*
 * Holds one loyalty-program rule as a bindable object that can be stored as JSON. The rule has a
 * condition (period, required quantity or spend, required product, subcategory or category) and a
 * reward (calculation method, reward product, quantity, value and voucher name). Each DataMember
 * setter ignores a write of the current value. Otherwise it stores the field, calls
 * NotifyPropertyChanged with its own name and, for several, with the names of the computed
 * properties that read it. The computed properties (Rule, the Is...Type flags,
 * DisplayedRequiredProduct, DisplayedRewardProduct, RewardName and DisplayedReward) store nothing.
 * They rebuild their French labels on every read from FidelityProgramType, RewardCalculationMethod
 * and the stored values, so a change never leaves a stale copy. Deserialize, Serialize and
 * ToString convert the rule to and from JSON with Json.NET.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Brimera.Objects
{
    /// <summary>
    /// Because the class carries DataContract, Json.NET reads and writes only members marked
    /// DataMember, so the computed labels never appear in the JSON.
    /// </summary>
    [DataContract]
    public sealed class FidelityProgramRule : BaseObject
    {
        /// <summary>
        /// Backing fields for the DataMember properties below. Writing a field directly, as the
        /// constructor does for _RewardQty, raises no change notification; only the property
        /// setters do.
        /// </summary>
        DateTime? _BeginDate = null;
        DateTime? _EndDate = null;
        string _Name;
        bool _IsValid;
        string _ValidyMessage;
        EFidelityProgramType _FidelityProgramType;
        double _RequiredQty;
        double _RequiredTotalDue;
        ERequiredProductType _RequiredProductType;
        string _RequiredProductName;
        string _RequiredProductSubCategoryName;
        string _RequiredProductCategoryName;
        ERewardCalculationMethod _RewardCalculationMethod;
        /// <summary>
        /// Besides its own meaning, _RewardProductType decides whether the three reward name
        /// getters return their own fields or the matching required product names.
        /// </summary>
        ERewardProductType _RewardProductType;
        string _RewardProductName;
        string _RewardProductSubCategoryName;
        string _RewardProductCategoryName;
        /// <summary>
        /// The constructor starts this at 1, and Reset leaves it alone.
        /// </summary>
        double _RewardQty;
        double _RewardValue;
        string _RewardDiscountVoucherName;

        public static FidelityProgramRule Deserialize(string dataInJson)
        {
            // A null or empty string yields a new rule with constructor defaults rather than null.
            // Json.NET builds through the parameterless constructor and assigns through the public
            // setters, so notifications fire while loading, and RewardQty stays 1 when the JSON
            // has no such member.
            if (!string.IsNullOrEmpty(dataInJson)) return JsonConvert.DeserializeObject<FidelityProgramRule>(dataInJson);
            return new FidelityProgramRule();
        }

        public static string Serialize(FidelityProgramRule data)
        {
            // Values are read through the getters. When RewardProductType is Default, the JSON
            // therefore holds the required product names in the reward name members, and
            // deserializing stores them into the reward fields. A null argument produces the text
            // null.
            return JsonConvert.SerializeObject(data);
        }

        public FidelityProgramRule()
        {
            // Only RewardQty gets a starting value here; every other field starts at its type's
            // default, that is null, false, zero or the enum's zero value.
            _RewardQty = 1;
        }

        public override string ToString()
        {
            // Gives the same JSON text as Serialize(this), so string formatting and debugger views
            // show the stored members.
            return Serialize(this);
        }

        public void Reset()
        {
            // Clears, through the setters so that each change is notified, the period, the
            // required quantity, total and product names, the reward value and the name. The name
            // becomes an empty string, not null. FidelityProgramType, both product types, the
            // calculation method, RewardQty, the reward names, the voucher name and the validity
            // fields keep their values.
            BeginDate = null;
            EndDate = null;
            RequiredQty = 0;
            RequiredTotalDue = 0;
            RequiredProductName = null;
            RequiredProductSubCategoryName = null;
            RequiredProductCategoryName = null;

            RewardValue = 0;
            Name = string.Empty;
        }
        
        #region ================== perion
        /// <summary>
        /// Optional start and end of the rule's period; null means unset. The lifted != treats null
        /// and a date as different, so clearing a set date still notifies.
        /// </summary>
        [DataMember]
        public DateTime? BeginDate
        {
            get
            {
                return _BeginDate;
            }
            set
            {
                if (_BeginDate != value)
                {
                    _BeginDate = value;
                    NotifyPropertyChanged("BeginDate");
                }
            }
        }

        [DataMember]
        public DateTime? EndDate
        {
            get
            {
                return _EndDate;
            }
            set
            {
                if (_EndDate != value)
                {
                    _EndDate = value;
                    NotifyPropertyChanged("EndDate");
                }
            }
        }

        /// <summary>
        /// Picks the text builder matching FidelityProgramType on each read. A type value outside
        /// the seven tested gives an empty string. Many setters below notify Rule because it is
        /// recomputed, not stored.
        /// </summary>
        public string Rule
        {
            get
            {
                if (FidelityProgramType == EFidelityProgramType.Product) { return GetProductRule(); }
                else if (FidelityProgramType == EFidelityProgramType.TotalDue) { return GetTotalDueRule(); }
                else if (FidelityProgramType == EFidelityProgramType.TotalDueVisitCount) { return GetTotalDueVisitCountRule(); }
                else if (FidelityProgramType == EFidelityProgramType.VisitCount) { return GetVisitCountRule(); }
                else if (FidelityProgramType == EFidelityProgramType.ProductCount) { return GetProductCountRule(); }
                else if (FidelityProgramType == EFidelityProgramType.TotalPoint) { return GetTotaPointRule(); }
                else if (FidelityProgramType == EFidelityProgramType.Activation) { return GetActivationRule(); }
                else { return String.Empty; }
            }
        }

        /// <summary>
        /// Binding flags that each compare FidelityProgramType with one value, so at most one of
        /// them is true at a time.
        /// </summary>
        public bool IsProductFidelityProgramType { get { return (FidelityProgramType == EFidelityProgramType.Product); } }
        public bool IsTotalDueFidelityProgramType { get { return (FidelityProgramType == EFidelityProgramType.TotalDue); } }
        public bool IsTotalDueVisitCountFidelityProgramType { get { return (FidelityProgramType == EFidelityProgramType.TotalDueVisitCount); } }
        public bool IsTotalPointFidelityProgramType { get { return (FidelityProgramType == EFidelityProgramType.TotalPoint); } }
        public bool IsVisitCountFidelityProgramType { get { return (FidelityProgramType == EFidelityProgramType.VisitCount); } }
        public bool IsActivationFidelityProgramType { get { return (FidelityProgramType == EFidelityProgramType.Activation); } }
        public bool IsProductCountFidelityProgramType { get { return (FidelityProgramType == EFidelityProgramType.ProductCount); } }

        public string GetTotalDueRule()
        {
            StringBuilder sbRule = new StringBuilder();

            return sbRule.ToString();
        }

        public string GetTotaPointRule()
        {
            StringBuilder sbRule = new StringBuilder();

            return sbRule.ToString();
        }

        public string GetTotalDueVisitCountRule()
        {
            StringBuilder sbRule = new StringBuilder();

            return sbRule.ToString();
        }

        public string GetVisitCountRule()
        {
            StringBuilder sbRule = new StringBuilder();

            return sbRule.ToString();
        }

        public string GetProductCountRule()
        {
            StringBuilder sbRule = new StringBuilder();

            return sbRule.ToString();
        }

        public string GetActivationRule()
        {
            StringBuilder sbRule = new StringBuilder();

            return sbRule.ToString();
        }

        public string GetProductRule()
        {
            StringBuilder sbRule = new StringBuilder();

            return sbRule.ToString();
        }
        #endregion

        #region informations
        [DataMember]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// This class only stores, notifies and serializes IsValid and ValidyMessage; it never sets
        /// them itself.
        /// </summary>
        [DataMember]
        public bool IsValid
        {
            get
            {
                return _IsValid;
            }
            set
            {
                if (_IsValid != value)
                {
                    _IsValid = value;
                    NotifyPropertyChanged("IsValid");
                }
            }
        }

        [DataMember]
        public string ValidyMessage
        {
            get
            {
                return _ValidyMessage;
            }
            set
            {
                if (_ValidyMessage != value)
                {
                    _ValidyMessage = value;
                    NotifyPropertyChanged("ValidyMessage");
                }
            }
        }

        [DataMember]
        public EFidelityProgramType FidelityProgramType
        {
            get
            {
                return _FidelityProgramType;
            }
            set
            {
                // A type change re-notifies Rule and the type flags, since they are computed from
                // this value.
                if (_FidelityProgramType != value)
                {
                    _FidelityProgramType = value;
                    NotifyPropertyChanged("FidelityProgramType");

                    NotifyPropertyChanged("Rule");

                    NotifyPropertyChanged("IsProductFidelityProgramType");
                    NotifyPropertyChanged("IsProductCountFidelityProgramType");
                    NotifyPropertyChanged("IsVisitCountFidelityProgramType");
                    NotifyPropertyChanged("IsTotalPointFidelityProgramType");
                    NotifyPropertyChanged("IsTotalDueFidelityProgramType");
                    NotifyPropertyChanged("IsActivationFidelityProgramType");
                }
            }
        }

        /// <summary>
        /// Quantité de produit nécessaire concerné par la règle 
        /// </summary>
        [DataMember]
        public double RequiredQty
        {
            get
            {
                return _RequiredQty;
            }
            set
            {
                // For TotalPoint rules this quantity is the point count printed by
                // DisplayedRequiredProduct.
                if (_RequiredQty != value)
                {
                    _RequiredQty = value;
                    NotifyPropertyChanged("RequiredQty");
                }
            }
        }

        /// <summary>
        /// montant total minimum des achats concernés par la règle
        /// </summary>
        [DataMember]
        public double RequiredTotalDue
        {
            get
            {
                return _RequiredTotalDue;
            }
            set
            {
                if (_RequiredTotalDue != value)
                {
                    // DisplayedRequiredProduct is notified as well because TotalPoint rules print
                    // this amount as the spend that earns points.
                    _RequiredTotalDue = value;
                    NotifyPropertyChanged("RequiredTotalDue");

                    NotifyPropertyChanged("Rule");
                    NotifyPropertyChanged("DisplayedRequiredProduct");
                }
            }
        }

        /// <summary>
        /// Le type de produit necessaire concerné par la règle
        /// </summary>
        [DataMember]
        public ERequiredProductType RequiredProductType
        {
            get
            {
                return _RequiredProductType;
            }
            set
            {
                if (_RequiredProductType != value)
                {
                    // The required product type decides whether DisplayedRequiredProduct shows the
                    // product name or a category path, hence the extra notifications.
                    _RequiredProductType = value;
                    NotifyPropertyChanged("RequiredProductType");

                    NotifyPropertyChanged("Rule");
                    NotifyPropertyChanged("IsProductRequiredProductType");
                    NotifyPropertyChanged("DisplayedRequiredProduct");
                    NotifyPropertyChanged("DisplayedReward");
                }
            }
        }

        /// <summary>
        /// Le type de produit necessaire concerné par la règle est un produit
        /// </summary>
        public bool IsProductRequiredProductType
        {
            get
            {
                return (_RequiredProductType == ERequiredProductType.Product);
            }
        }

        public string DisplayedRequiredProduct
        {
            get
            {
                // TotalPoint rules show spend and points instead of a product. For example,
                // RequiredTotalDue 10 and RequiredQty 1 give "$10.00 => 1 POINT(S)" under en-US,
                // since {0:c} uses the current culture.
                if (IsTotalPointFidelityProgramType) { return string.Format("{0:c} => {1} POINT(S)", RequiredTotalDue, RequiredQty); }
                else
                {
                    // A Product required type shows just the product name, which may be null.
                    if (IsProductRequiredProductType) { return RequiredProductName; }
                    else
                    {
                        // Without a product, a non-empty subcategory wins. Category Drinks with
                        // subcategory Sodas gives "Drinks-Sodas", and an empty category gives
                        // "-Sodas". A category alone gives its name, and neither gives "TOUT".
                        if (!String.IsNullOrEmpty(RequiredProductSubCategoryName)) { return string.Format("{0}-{1}", RequiredProductCategoryName, RequiredProductSubCategoryName); }
                        else if (!String.IsNullOrEmpty(RequiredProductCategoryName)) { return string.Format("{0}", RequiredProductCategoryName); }
                        else return string.Format("TOUT");
                    }
                }
            }
        }

        /// <summary>
        /// Nom du produit necessaire concerné par la règle
        /// </summary>
        [DataMember]
        public string RequiredProductName
        {
            get
            {
                return _RequiredProductName;
            }
            set
            {
                if (_RequiredProductName != value)
                {
                    _RequiredProductName = value;
                    NotifyPropertyChanged("RequiredProductName");

                    NotifyPropertyChanged("Rule");
                    NotifyPropertyChanged("DisplayedRequiredProduct");
                }
            }
        }

        /// <summary>
        /// Nom de la sub-category du produit necessaire concerné par la règle
        /// </summary>
        [DataMember]
        public string RequiredProductSubCategoryName
        {
            get
            {
                return _RequiredProductSubCategoryName;
            }
            set
            {
                if (_RequiredProductSubCategoryName != value)
                {
                    _RequiredProductSubCategoryName = value;
                    NotifyPropertyChanged("RequiredProductSubCategoryName");

                    NotifyPropertyChanged("Rule");
                    NotifyPropertyChanged("DisplayedRequiredProduct");
                }
            }
        }

        /// <summary>
        /// Nom de la category du produit necessaire concerné par la règle
        /// </summary>
        [DataMember]
        public string RequiredProductCategoryName
        {
            get
            {
                return _RequiredProductCategoryName;
            }
            set
            {
                if (_RequiredProductCategoryName != value)
                {
                    _RequiredProductCategoryName = value;
                    NotifyPropertyChanged("RequiredProductCategoryName");

                    NotifyPropertyChanged("Rule");
                    NotifyPropertyChanged("DisplayedRequiredProduct");
                }
            }
        }

        /// <summary>
        /// Methode de calcul de la recompence
        /// </summary>
        [DataMember]
        public ERewardCalculationMethod RewardCalculationMethod
        {
            get
            {
                return _RewardCalculationMethod;
            }
            set
            {
                if (_RewardCalculationMethod != value)
                {
                    _RewardCalculationMethod = value;
                    NotifyPropertyChanged("RewardCalculationMethod");

                    NotifyPropertyChanged("Rule");
                    NotifyPropertyChanged("DisplayedReward");
                }
            }
        }

        public bool IsProductRewardProductType
        {
            get
            {
                // Default is not Product, so a Default reward type takes the category path in
                // DisplayedRewardProduct.
                return (_RewardProductType == ERewardProductType.Product);
            }
        }

        public string DisplayedRewardProduct
        {
            get
            {
                // TotalPoint rules have no reward product text; DisplayedReward describes their
                // reward without it.
                if (IsTotalPointFidelityProgramType) { return string.Empty; }
                else
                {
                    // Same fallbacks as DisplayedRequiredProduct, but read through the reward
                    // getters. With RewardProductType Default those return the required
                    // subcategory and category, so the reward shows the required category path or
                    // "TOUT", not the required product name.
                    if (IsProductRewardProductType) { return RewardProductName; }
                    else
                    {
                        if (!String.IsNullOrEmpty(RewardProductSubCategoryName)) { return string.Format("{0}-{1}", RewardProductCategoryName, RewardProductSubCategoryName); }
                        else if (!String.IsNullOrEmpty(RewardProductCategoryName)) { return string.Format("{0}", RewardProductCategoryName); }
                        else return string.Format("TOUT");
                    }
                }
            }
        }

        /// <summary>
        /// Le type de produit concerné par la règle
        /// </summary>
        [DataMember]
        public ERewardProductType RewardProductType
        {
            get
            {
                return _RewardProductType;
            }
            set
            {
                if (_RewardProductType != value)
                {
                    // Changing the type switches all three reward name getters between the stored
                    // fields and the required ones, which is why the reward displays are
                    // re-notified.
                    _RewardProductType = value;
                    NotifyPropertyChanged("RewardProductType");

                    NotifyPropertyChanged("Rule");
                    NotifyPropertyChanged("IsProductRewardProductType");
                    NotifyPropertyChanged("DisplayedRewardProduct");
                    NotifyPropertyChanged("DisplayedReward");
                }
            }
        }

        /// <summary>
        /// Nom du produit concerné par la règle
        /// </summary>
        [DataMember]
        public string RewardProductName
        {
            get
            {
                // With the Default type the getter ignores the stored field and returns the
                // required product name. The setter still writes _RewardProductName, which becomes
                // visible once the type leaves Default.
                if (RewardProductType == ERewardProductType.Default) return RequiredProductName;
                return _RewardProductName;
            }
            set
            {
                if (_RewardProductName != value)
                {
                    _RewardProductName = value;
                    NotifyPropertyChanged("RewardProductName");

                    NotifyPropertyChanged("Rule");
                    NotifyPropertyChanged("DisplayedRewardProduct");
                }
            }
        }

        /// <summary>
        /// Nom de la sub-category du produit concerné par la règle
        /// </summary>
        [DataMember]
        public string RewardProductSubCategoryName
        {
            get
            {
                // The same Default fallback, here to the required subcategory name.
                if (RewardProductType == ERewardProductType.Default) return RequiredProductSubCategoryName;
                return _RewardProductSubCategoryName;
            }
            set
            {
                if (_RewardProductSubCategoryName != value)
                {
                    _RewardProductSubCategoryName = value;
                    NotifyPropertyChanged("RewardProductSubCategoryName");

                    NotifyPropertyChanged("Rule");
                    NotifyPropertyChanged("DisplayedRewardProduct");
                }
            }
        }

        /// <summary>
        /// Nom de la category du produit concerné par la règle
        /// </summary>
        [DataMember]
        public string RewardProductCategoryName
        {
            get
            {
                // The same Default fallback, here to the required category name.
                if (RewardProductType == ERewardProductType.Default) return RequiredProductCategoryName;
                return _RewardProductCategoryName;
            }
            set
            {
                if (_RewardProductCategoryName != value)
                {
                    _RewardProductCategoryName = value;
                    NotifyPropertyChanged("RewardProductCategoryName");

                    NotifyPropertyChanged("Rule");
                    NotifyPropertyChanged("DisplayedRewardProduct");
                }
            }
        }

        /// <summary>
        /// Quantité ou pourcentage de récompense
        /// </summary>
        [DataMember]
        public double RewardQty
        {
            get
            {
                return _RewardQty;
            }
            set
            {
                if (_RewardQty != value)
                {
                    // RewardQty leads every DisplayedReward format except TotalPoint with Free,
                    // and in the Free case a value above 1 adds the plural S.
                    _RewardQty = value;
                    NotifyPropertyChanged("RewardQty");

                    NotifyPropertyChanged("Rule");
                    NotifyPropertyChanged("DisplayedReward");
                }
            }
        }

        /// <summary>
        /// Valeur de récompense
        /// </summary>
        [DataMember]
        public double RewardValue
        {
            get
            {
                return _RewardValue;
            }
            set
            {
                if (_RewardValue != value)
                {
                    // Percent methods print this with {:p}, which scales by 100, so 0.2 shows as
                    // 20 percent. Absolute methods print it with {:c} as a currency amount.
                    _RewardValue = value;
                    NotifyPropertyChanged("RewardValue");

                    NotifyPropertyChanged("Rule");
                    NotifyPropertyChanged("DisplayedReward");
                }
            }
        }

        /// <summary>
        /// Nom du bon de réduction
        /// </summary>
        [DataMember]
        public string RewardDiscountVoucherName
        {
            get
            {
                return _RewardDiscountVoucherName;
            }
            set
            {
                if (_RewardDiscountVoucherName != value)
                {
                    _RewardDiscountVoucherName = value;
                    NotifyPropertyChanged("RewardDiscountVoucherName");

                    NotifyPropertyChanged("Rule");
                    NotifyPropertyChanged("DisplayedReward");
                }
            }
        }

        public string RewardName
        {
            get
            {
                // Label for the kind of reward, chosen first by program type and then by
                // calculation method. Any pair not matched below leaves r null, so the caller gets
                // null rather than an empty string.
                string r = null;
                if (FidelityProgramType == EFidelityProgramType.Product)
                {
                    if (RewardCalculationMethod == ERewardCalculationMethod.Percent)
                    {
                        r = string.Format("PRODUIT");
                    }
                    else if (RewardCalculationMethod == ERewardCalculationMethod.Free)
                    {
                        r = string.Format("GRATUIT");
                    }
                    else if (RewardCalculationMethod == ERewardCalculationMethod.Absolute)
                    {
                        r = string.Format("REDUCTION");
                    }
                }
                else if (FidelityProgramType == EFidelityProgramType.VisitCount)
                {
                    if (RewardCalculationMethod == ERewardCalculationMethod.Percent)
                    {
                        r = string.Format("COMMANDE");
                    }
                }
                else if (FidelityProgramType == EFidelityProgramType.TotalDueVisitCount)
                {
                    if (RewardCalculationMethod == ERewardCalculationMethod.PercentTotalDue)
                    {
                        r = string.Format("COMMANDE");
                    }
                }
                else if (FidelityProgramType == EFidelityProgramType.ProductCount)
                {
                    if (RewardCalculationMethod == ERewardCalculationMethod.Percent)
                    {
                        r = string.Format("COMMANDE");
                    }
                }
                else if (FidelityProgramType == EFidelityProgramType.TotalPoint)
                {
                    if (RewardCalculationMethod == ERewardCalculationMethod.Free)
                    {
                        r = string.Format("PRODUIT GRATUIT");
                    }
                    else if (RewardCalculationMethod == ERewardCalculationMethod.Absolute)
                    {
                        r = string.Format("REDUCTION");
                    }
                }
                else
                {
                    // Each type not tested above, such as TotalDue or Activation, lands here, and
                    // only Absolute gets a label.
                    if (RewardCalculationMethod == ERewardCalculationMethod.Absolute)
                    {
                        r = string.Format("BON DE REDUCTION");
                    }
                }
                return r;
            }
        }

        public string DisplayedReward
        {
            get
            {
                // Formats with the current culture. Null comes back when no method matches, for
                // instance TotalPoint with Percent.
                string r = null;
                if (FidelityProgramType == EFidelityProgramType.TotalPoint)
                {
                    if (RewardCalculationMethod == ERewardCalculationMethod.Free)
                    {
                        r = string.Format("CHOISIR 1 PRODUIT GRATUIT");
                    }
                    else if (RewardCalculationMethod == ERewardCalculationMethod.Absolute)
                    {
                        // RewardQty 100 and RewardValue 5 give "100 POINTS = REDUCTION DE $5.00"
                        // under en-US.
                        r = string.Format("{0} POINTS = REDUCTION DE {1:c}", RewardQty, RewardValue);
                    }
                }
                else
                {
                    if (RewardCalculationMethod == ERewardCalculationMethod.Percent)
                    {
                        // RewardQty 1, reward product Coffee and RewardValue 0.5 give "1 Coffee A"
                        // followed by 50 percent in the culture's percent format.
                        r = string.Format("{0} {1} A {2:p}", RewardQty, DisplayedRewardProduct, RewardValue);
                    }
                    else if (RewardCalculationMethod == ERewardCalculationMethod.PercentTotalDue)
                    {
                        // The order-level percentage names no product, only the quantity and the
                        // rate.
                        r = string.Format("{0} REDUCTION DE {1:p} SUR CA", RewardQty, RewardValue);
                    }
                    else if (RewardCalculationMethod == ERewardCalculationMethod.Free)
                    {
                        // RewardQty 2 with product Coffee gives "2 Coffee GRATUITS", while 1 or
                        // less drops the S.
                        r = string.Format("{0} {1} GRATUIT{2}", RewardQty, DisplayedRewardProduct, RewardQty > 1 ? "S" : "");
                    }
                    else if (RewardCalculationMethod == ERewardCalculationMethod.Absolute)
                    {
                        // RewardQty 1 and RewardValue 3 give "1 REDUCTION DE $3.00" under en-US.
                        r = string.Format("{0} REDUCTION DE {1:c}", RewardQty, RewardValue);
                    }
                }
                return r;
            }
        }
        
        public string FullDisplayedReward
        {
            get
            {
                // Reads DisplayedReward anew on every access, so both always give the same text.
                return DisplayedReward;
            }
        }
        #endregion
    }
}
