/*
 * Models one denomination level: its unit value, the counts held in the recycler and the cassette,
 * and a pickup count chosen from them. Totals are computed on each read from these inputs. Each
 * input's setter raises change notices for some of the totals built on it. MinLevel, NominalLevel
 * and State carry no DataMember, so contract serialization leaves them out and they come back at
 * their defaults.
 */
namespace Brimera.Objects
{
    using System.Runtime.Serialization;
    using System.ComponentModel.DataAnnotations;

    [DataContract]
    public class CashDroLevelItem : BaseObject
    {
        private decimal _UnitValue;
        [DataMember]
        [Display(Name="Valeur")]
        public decimal UnitValue
        {
            get { return _UnitValue; }
            set
            {
                if(_UnitValue != value)
                {
                    _UnitValue = value;
                    this.NotifyPropertyChanged("UnitValue");
                    // Every monetary total multiplies by UnitValue, so a new unit value notifies
                    // each of them.
                    this.NotifyPropertyChanged("TotalValue");
                    this.NotifyPropertyChanged("TotalQty");
                    this.NotifyPropertyChanged("TotalCasete");
                    this.NotifyPropertyChanged("TotalRecycler");
                }
            }
        }

        private int _RecyclerQty;
        [DataMember]
        [Display(Name="Qté recycleur")]
        public int RecyclerQty
        {
            get { return _RecyclerQty; }
            set
            {
                if(_RecyclerQty != value)
                {
                    _RecyclerQty = value;
                    this.NotifyPropertyChanged("RecyclerQty");
                    this.NotifyPropertyChanged("TotalValue");
                    this.NotifyPropertyChanged("TotalQty");
                    this.NotifyPropertyChanged("TotalRecycler");
                }
            }
        }

        private int _CaseteQty;
        [DataMember]
        [Display(Name = "Qté cassette")]
        public int CaseteQty
        {
            get { return _CaseteQty; }
            set
            {
                if(_CaseteQty != value)
                {
                    _CaseteQty = value;
                    this.NotifyPropertyChanged("CaseteQty");
                    this.NotifyPropertyChanged("TotalValue");
                    this.NotifyPropertyChanged("TotalQty");
                    this.NotifyPropertyChanged("TotalCasete");
                }
            }
        }

        [Display(Name = "Tot. valeur")]
        public decimal TotalValue
        {
           get
            {
                // Example: UnitValue 2.00 with CaseteQty 3 and RecyclerQty 5 gives TotalQty 8 and
                // TotalValue 16.00, split as TotalCasete 6.00 and TotalRecycler 10.00.
                return this.TotalQty * this.UnitValue;
            }
        }

        /// <summary>
        /// Computed from the two quantities every time it is read; its setter ignores the value.
        /// </summary>
        [DataMember]
        [Display(Name = "Tot. qté")]
        public int TotalQty
        {
            get
            {
                return this.CaseteQty + this.RecyclerQty;
            }
            private set { }
        }

        [Display(Name = "Tot. recycleur")]
        public decimal TotalRecycler
        {
            get
            {
                return this.RecyclerQty * this.UnitValue;
            }
        }

        [Display(Name = "Tot. cassette")]
        public decimal TotalCasete
        {
            get
            {
                return this.CaseteQty * this.UnitValue;
            }
        }

        [Display(Name = "Niv. min")]
        public int MinLevel
        {
            get;
            set;
        }

        [Display(Name = "Fond de caisse")]
        public int NominalLevel
        {
            get;
            set;
        }

        [Display(Name = "Etat")]
        public string State
        {
            get;
            set;
        }

        private int _PickupQty;
        [DataMember]
        [Display(Name="Qté sélectionnée")]
        public int PickupQty
        {
            get { return _PickupQty; }
            set
            {
                if(_PickupQty != value)
                {
                    _PickupQty = value;
                    this.NotifyPropertyChanged("PickupQty");
                    this.NotifyPropertyChanged("RemainingQty");
                    this.NotifyPropertyChanged("TotalPickupValue");
                }
            }
        }

        [DataMember]
        [Display (Name="Qté restante") ]
        public int RemainingQty
        {
            get
            {
                // Nothing here clamps PickupQty against the stock, so picking 10 from a TotalQty
                // of 8 gives -2. Picking 2 from 8 gives 6, with TotalPickupValue 4.00 at a unit
                // value of 2.00.
                return TotalQty - this.PickupQty;
            }
            // Like TotalQty, this is written out by the serializer as a DataMember, but the empty
            // setter drops whatever value is read back in.
            private set { }
        }

        [Display(Name="Tot. valeur sélectionnée")]
        public decimal TotalPickupValue
        {
            get
            {
                return this.PickupQty * this.UnitValue;
            }
        }
    }
}
