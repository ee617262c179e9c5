/*
 * Holds the settings for posting order, product-event and cart-status documents: an active switch,
 * credentials, three posting switches and, for each of the three document kinds, a server index
 * plus a custom URL. The index selects the address: 1 picks the fixed constant URL, and any other
 * value picks the matching custom URL. It round-trips as JSON through Newtonsoft.Json. Setters
 * raise change notifications only on an actual change, and the index setters also notify their
 * derived IsCustom flags.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class CarreApiConfig : BaseObject
    {
        /// <summary>
        /// These are the fixed addresses chosen when a server index is 1; as constants they are
        /// never serialized.
        /// </summary>
        public const string OrderUrl1 = "https://api.posvendor.example:28443/evt/order";

        public const string ProductEventUrl1 = "https://api.posvendor.example:28443/evt/product";

        public const string CartStatusUrl1 = "https://api.posvendor.example:28443/evt/cart";


        [DataMember]
        public bool IsActive
        {
            get { return _IsActive; }
            set
            {
                if (_IsActive != value)
                {
                    _IsActive = value;
                    NotifyPropertyChanged("IsActive");
                }
            }
        }
        private bool _IsActive;


        /// <summary>
        /// The setter also notifies IsCustomOrderSvr, because that flag is computed from this index
        /// and would otherwise go stale in any bound view.
        /// </summary>
        [DataMember]
        public int OrderSvrIndex
        {
            get
            {
                return _OrderSvrIndex;
            }
            set
            {
                if (_OrderSvrIndex != value)
                {
                    _OrderSvrIndex = value;
                    NotifyPropertyChanged("OrderSvrIndex");
                    NotifyPropertyChanged("IsCustomOrderSvr");
                }
            }
        }
        private int _OrderSvrIndex;

        /// <summary>
        /// True only for index 0. GetOrderUrl uses the custom URL for every index other than 1, so
        /// an index of 2 returns CustomOrderUrl while this flag reads false.
        /// </summary>
        public bool IsCustomOrderSvr { get { return this.OrderSvrIndex == 0; } }

        /// <summary>
        /// With OrderSvrIndex 1 the constant OrderUrl1 is returned. With 0 it returns
        /// CustomOrderUrl, which is null if it was never set.
        /// </summary>
        public string GetOrderUrl()
        {
            if (this.OrderSvrIndex == 1)
            {
                return OrderUrl1;
            }
            else
            {
                return CustomOrderUrl;
            }
        }

        [DataMember]
        public string CustomOrderUrl
        {
            get { return _CustomOrderUrl; }
            set
            {
                if (_CustomOrderUrl != value)
                {
                    _CustomOrderUrl = value;
                    NotifyPropertyChanged("CustomOrderUrl");
                }
            }
        }
        private string _CustomOrderUrl;


        /// <summary>
        /// Works like OrderSvrIndex: a change also notifies IsCustomProductSvr, and
        /// GetProductEventUrl returns the constant only for 1.
        /// </summary>
        [DataMember]
        public int ProductSvrIndex
        {
            get
            {
                return _ProductSvrIndex;
            }
            set
            {
                if (_ProductSvrIndex != value)
                {
                    _ProductSvrIndex = value;
                    NotifyPropertyChanged("ProductSvrIndex");
                    NotifyPropertyChanged("IsCustomProductSvr");
                }
            }
        }
        private int _ProductSvrIndex;


        /// <summary>
        /// Like IsCustomOrderSvr, this is true only for 0.
        /// </summary>
        public bool IsCustomProductSvr { get { return this.ProductSvrIndex == 0; } }

        public string GetProductEventUrl()
        {
            if (this.ProductSvrIndex == 1)
            {
                return ProductEventUrl1;
            }
            else
            {
                return CustomProductEventUrl;
            }
        }

        [DataMember]
        public string CustomProductEventUrl
        {
            get { return _CustomProductEventUrl; }
            set
            {
                if (_CustomProductEventUrl != value)
                {
                    _CustomProductEventUrl = value;
                    NotifyPropertyChanged("CustomProductEventUrl");
                }
            }
        }
        private string _CustomProductEventUrl;



        [DataMember]
        public string UserName
        {
            get { return _UserName; }
            set
            {
                if (_UserName != value)
                {
                    _UserName = value;
                    NotifyPropertyChanged("UserName");
                }
            }
        }
        private string _UserName;

        [DataMember]
        public string Password
        {
            get { return _Password; }
            set
            {
                if (_Password != value)
                {
                    _Password = value;
                    NotifyPropertyChanged("Password");
                }
            }
        }
        private string _Password;

        /// <summary>
        /// PostProductEventDocument, PostOrderStatusDocument and PostCartStatusDocument are plain
        /// switches stored with the config; the URL selectors here do not read them.
        /// </summary>
        [DataMember]
        public bool PostProductEventDocument
        {
            get
            {
                return _PostProductEventDocument;
            }
            set
            {
                if (_PostProductEventDocument != value)
                {
                    _PostProductEventDocument = value;
                    NotifyPropertyChanged("PostProductEventDocument");
                }
            }
        }
        private bool _PostProductEventDocument;

        [DataMember]
        public bool PostOrderStatusDocument
        {
            get
            {
                return _PostOrderStatusDocument;
            }
            set
            {
                if (_PostOrderStatusDocument != value)
                {
                    _PostOrderStatusDocument = value;
                    NotifyPropertyChanged("PostOrderStatusDocument");
                }
            }
        }
        private bool _PostOrderStatusDocument;


        [DataMember]
        public bool PostCartStatusDocument
        {
            get
            {
                return _PostCartStatusDocument;
            }
            set
            {
                if (_PostCartStatusDocument != value)
                {
                    _PostCartStatusDocument = value;
                    NotifyPropertyChanged("PostCartStatusDocument");
                }
            }
        }
        private bool _PostCartStatusDocument;



        /// <summary>
        /// Same scheme for cart status: 1 selects CartStatusUrl1, anything else selects
        /// CustomCartStatusUrl, and a change also notifies IsCustomCartStatusSvr.
        /// </summary>
        [DataMember]
        public int CartStatusSvrIndex
        {
            get
            {
                return _CartStatusSvrIndex;
            }
            set
            {
                if (_CartStatusSvrIndex != value)
                {
                    _CartStatusSvrIndex = value;
                    NotifyPropertyChanged("CartStatusSvrIndex");
                    NotifyPropertyChanged("IsCustomCartStatusSvr");
                }
            }
        }
        private int _CartStatusSvrIndex;

        public bool IsCustomCartStatusSvr { get { return this.CartStatusSvrIndex == 0; } }

        public string GetCartStatusUrl()
        {
            if (this.CartStatusSvrIndex == 1)
            {
                return CartStatusUrl1;
            }
            else
            {
                return CustomCartStatusUrl;
            }
        }

        [DataMember]
        public string CustomCartStatusUrl
        {
            get { return _CustomCartStatusUrl; }
            set
            {
                if (_CustomCartStatusUrl != value)
                {
                    _CustomCartStatusUrl = value;
                    NotifyPropertyChanged("CustomCartStatusUrl");
                }
            }
        }
        private string _CustomCartStatusUrl;



        /// <summary>
        /// Sets all three indexes through the properties, so each raises notifications for itself
        /// and its IsCustom flag as it moves from 0 to 1. Because Newtonsoft.Json runs this
        /// constructor first, JSON that lacks an index member leaves it at 1, the fixed address.
        /// </summary>
        public CarreApiConfig() : base()
        {
            this.OrderSvrIndex = 1;
            this.ProductSvrIndex = 1;
            this.CartStatusSvrIndex = 1;
        }


        /// <summary>
        /// Null or empty text gives a new instance with the constructor defaults. The JSON literal
        /// null makes Newtonsoft.Json return null, which CarreApiSystemConfigurationStateManager
        /// replaces with a new instance.
        /// </summary>
        public static CarreApiConfig Deserialize(string dataInJson)
        {
            if (!String.IsNullOrEmpty(dataInJson))
                return Newtonsoft.Json.JsonConvert.DeserializeObject<CarreApiConfig>(dataInJson);
            else return new CarreApiConfig();
        }
        public static string Serialize(CarreApiConfig data)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(data);
        }

        /// <summary>
        /// ToString yields the JSON text that the state manager stores in OpeConfig.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
