/*
 * Describes one modifier group: its title and page, group-level and item-level minimum and maximum
 * selection counts, a default quantity, an extra unit price and an included quantity. Each setter
 * stores a value only when it differs from the current one, clamps some ranges, and then calls
 * NotifyPropertyChanged inherited from BaseObject. JSON round trips use Json.NET, and because the
 * class is a [DataContract], only [DataMember] properties travel. Deserialization starts from the
 * constructor's defaults, so members missing from the JSON keep them.
 */
using System;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Resources;
using System.Diagnostics.Contracts;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Brimera.Objects
{
    #region ProductModifier

    [DataContract]
    public class ProductModifier : BaseObject
    {
        private String _Title = default(String);
        private String _PageName = default(String);
        private int _GMinSelCount;
        private int _GMaxSelCount;
        private int _IDefQty;
        private int _IMinSelCount;
        private int _IMaxSelCount;
        private decimal _ExtraUnitPrice;
        private int _IncludingQty;

        /// <summary>
        /// Null or empty text gives a fresh ProductModifier with constructor defaults. A null
        /// result comes only from text that is the JSON literal null.
        /// </summary>
        public static ProductModifier Deserialize(string objectInJson)
        {
            if (!string.IsNullOrEmpty(objectInJson))
                return JsonConvert.DeserializeObject<ProductModifier>(objectInJson);
            else
                return new ProductModifier();
        }

        public static string Serialize(ProductModifier options)
        {
            return JsonConvert.SerializeObject(options);
        }

        /// <summary>
        /// Returns the full JSON text, so debugger displays and string concatenation show the
        /// serialized content.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }

        /// <summary>
        /// Sets both the group range and the item range to a minimum of 0 and a maximum of 1.
        /// IncludingQty and PageId are left at zero and Guid.Empty.
        /// </summary>
        public ProductModifier()
        {
            _GMinSelCount = 0;
            _GMaxSelCount = 1;
            _IDefQty = 0;
            _IMaxSelCount = 1;
            _IMinSelCount = 0;
            _ExtraUnitPrice = new decimal();
        }

        [DataMember]
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                if (_Title != value)
                {
                    _Title = value;
                    NotifyPropertyChanged("Title");
                }
            }
        }

        [DataMember]
        public string PageName
        {
            get
            {
                return _PageName;
            }
            set
            {
                if (_PageName != value)
                {
                    _PageName = value;
                    NotifyPropertyChanged("PageName");
                }
            }
        }

        [DataMember]
        public Guid PageId { get; set; }

        [DataMember]
        public int GMinSelCount
        {
            get
            {
                return _GMinSelCount;
            }
            // The value is clamped to 0..50 after it is stored. The difference check runs on the
            // raw input, so assigning 60 while 50 is stored still passes the check, clamps back to
            // 50 and raises a notification even though the value is unchanged.
            set
            {
                if (_GMinSelCount != value)
                {
                    _GMinSelCount = value;
                    if (_GMinSelCount < 0)
                    {
                        _GMinSelCount = 0;
                    }

                    if (_GMinSelCount > 50)
                    {
                        _GMinSelCount = 50;
                    }
                    NotifyPropertyChanged("GMinSelCount");
                }
            }
        }

        [DataMember]
        public int GMaxSelCount
        {
            get
            {
                return _GMaxSelCount;
            }
            // Any negative input is stored as -1 and no upper bound applies, so -1 is the only
            // negative value this field can hold. Unlike the minimum, values above 50 are kept.
            set
            {
                if (_GMaxSelCount != value)
                {
                    _GMaxSelCount = value;
                    if (_GMaxSelCount < 0)
                    {
                        _GMaxSelCount = -1;
                    }

                    NotifyPropertyChanged("GMaxSelCount");
                }
            }
        }

        [DataMember]
        public int IDefQty
        {
            get
            {
                return _IDefQty;
            }
            set
            {
                if (_IDefQty != value)
                {
                    _IDefQty = value;
                    NotifyPropertyChanged("IDefQty");
                }
            }
        }

        [DataMember]
        public int IMinSelCount
        {
            get
            {
                return _IMinSelCount;
            }
            set
            {
                if (_IMinSelCount != value)
                {
                    _IMinSelCount = value;
                    if (_IMinSelCount < 0)
                    {
                        _IMinSelCount = 0;
                    }
                    if (_IMinSelCount > 50)
                    {
                        _IMinSelCount = 50;
                    }

                    NotifyPropertyChanged("IMinSelCount");
                }
            }
        }

        [DataMember]
        public int IMaxSelCount
        {
            get
            {
                return _IMaxSelCount;
            }
            // Negative inputs collapse to -1, as in GMaxSelCount. No setter compares a minimum
            // with its maximum, so a minimum above the maximum can be stored.
            set
            {
                if (_IMaxSelCount != value)
                {
                    _IMaxSelCount = value;
                    if (_IMaxSelCount < 0)
                    {
                        _IMaxSelCount = -1;
                    }

                    NotifyPropertyChanged("IMaxSelCount");
                }
            }
        }

        /// <summary>
        /// AddiRatio has no [DataMember], so Json.NET skips it under the data contract. Serialize
        /// leaves it out, and Deserialize leaves it at its initial value of 1.
        /// </summary>
        private double _AddiRatio = 1;
        public double AddiRatio
        {
            get
            {
                return _AddiRatio;
            }
            set
            {
                if (_AddiRatio != value)
                {
                    _AddiRatio = value;
                    NotifyPropertyChanged("AddiRatio");
                }
            }
        }

        [DataMember]
        public decimal ExtraUnitPrice
        {
            get
            {
                return _ExtraUnitPrice;
            }
            set
            {
                if (_ExtraUnitPrice != value)
                {
                    _ExtraUnitPrice = value;
                    NotifyPropertyChanged("ExtraUnitPrice");
                }
            }
        }

        [DataMember]
        public int IncludingQty
        {
            get
            {
                return _IncludingQty;
            }
            // Negative quantities clamp to 0. Because the check runs before clamping, setting -3
            // over a stored 0 still raises a notification.
            set
            {
                if (_IncludingQty != value)
                {
                    _IncludingQty = value;
                    if (_IncludingQty < 0)
                    {
                        _IncludingQty = 0;
                    }
                    NotifyPropertyChanged("IncludingQty");
                }
            }
        }
    }
    #endregion
}
