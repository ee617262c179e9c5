/*
 * Holds a quantity row with a unit value, two derived totals and a remaining count.
 * DisplayAttribute names supply French labels for display columns. Each setter notifies its own
 * property and also the derived properties that read it, so bound views refresh totals without
 * separate calls. TotalValue and TotalPickupValue are recomputed on each read and are not data
 * members.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    [DataContract]
    public class CashAutomateItem : BaseObject
    {
        private int _Qty;
        [DisplayAttribute(Name = "Qté")]
        [DataMember]
        public int Qty
        {
            get { return _Qty; }
            set
            {
                if (_Qty != value)
                {
                    _Qty = value;
                    NotifyPropertyChanged(nameof(Qty));
                    // Qty is read by TotalValue and RemainingQty, so both are announced here;
                    // TotalPickupValue does not use Qty and is not.
                    NotifyPropertyChanged(nameof(TotalValue));
                    NotifyPropertyChanged(nameof(RemainingQty));
                }
            }
        }


        /// <summary>
        /// UsableQty enters no computation in this class, so changing it notifies only itself and
        /// places no limit on PickupQty.
        /// </summary>
        private int _UsableQty;
        [DisplayAttribute(Name = "Dispo")]
        [DataMember]
        public int UsableQty
        {
            get { return _UsableQty; }
            set
            {
                if (_UsableQty != value)
                {
                    _UsableQty = value;
                    NotifyPropertyChanged(nameof(UsableQty));
                }
            }
        }

        private decimal _UnitValue;
        [DisplayAttribute(Name = "Valeur")]
        [DataMember]
        public decimal UnitValue
        {
            get { return _UnitValue; }
            set
            {
                if (_UnitValue != value)
                {
                    _UnitValue = value;
                    NotifyPropertyChanged(nameof(UnitValue));
                    NotifyPropertyChanged(nameof(TotalValue));
                    NotifyPropertyChanged(nameof(TotalPickupValue));
                }
            }
        }

        /// <summary>
        /// Qty is cast to decimal before multiplying: Qty 12 with UnitValue 2.50 gives 30.00.
        /// </summary>
        [DisplayAttribute(Name = "Tot. valeur")]
        public decimal TotalValue
        {
            get { return (decimal)Qty * UnitValue; }
        }


        private int _PickupQty;
        [DisplayAttribute(Name = "Qté sélectionnée")]
        [DataMember]
        public int PickupQty
        {
            get { return _PickupQty; }
            set
            {
                if (_PickupQty != value)
                {
                    _PickupQty = value;
                    NotifyPropertyChanged(nameof(PickupQty));
                    // PickupQty is read by RemainingQty and TotalPickupValue, so both are
                    // refreshed with it.
                    NotifyPropertyChanged(nameof(RemainingQty));
                    NotifyPropertyChanged(nameof(TotalPickupValue));
                }
            }
        }

        /// <summary>
        /// This is computed from other members; its setter ignores the value. Example: Qty 12 and PickupQty 5
        /// give 7. It goes negative if PickupQty is larger than Qty.
        /// </summary>
        [DisplayAttribute(Name = "Qté restante")]
        [DataMember]
        public int RemainingQty
        {
            get { return Qty - PickupQty; }
            private set { }
        }

        /// <summary>
        /// The product uses PickupQty, not Qty: PickupQty 5 with UnitValue 2.50 gives 12.50.
        /// </summary>
        [DisplayAttribute(Name = "Tot. valeur sélectionnée")]
        public decimal TotalPickupValue
        {
            get { return (decimal)PickupQty * UnitValue; }
        }
    }
}
