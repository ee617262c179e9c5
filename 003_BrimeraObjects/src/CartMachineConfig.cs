/*
 * Stores a cart machine's operating settings (ring, ring tone, notification and cart validation
 * time limits) as JSON and decides from a creation time whether a cart or its notification has
 * expired. CartMachineSystemConfigurationStateManager parses the settings lazily from OpeConfig,
 * caches one instance for editing, and writes it back on Synchronize.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// With DataContract, Json.NET reads and writes only the DataMember properties, so stored
    /// values pass through the setters.
    /// </summary>
    [DataContract]
    public class CartMachineConfig : BaseObject
    {
        private bool _Ring;
        private int _RingToneIndex;
        private int _NotificationLimitInMinutes;
        private int _ValidationLimitInMinutes;

        /// <summary>
        /// Null or empty text gives defaults; Json.NET runs the constructor before setting
        /// properties, so members missing from the JSON keep the constructor values.
        /// </summary>
        public static CartMachineConfig Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<CartMachineConfig>(dataInJson);
            else
                return new CartMachineConfig();
        }

        public static string Serialize(CartMachineConfig data)
        {
            return JsonConvert.SerializeObject(data);
        }

        /// <summary>
        /// ValidationLimitInMinutes stays 0, so by default carts never expire while notifications
        /// expire after 5 minutes.
        /// </summary>
        public CartMachineConfig() : base()
        {
            _RingToneIndex = 1;
            _Ring = true; // Par defaut
            _NotificationLimitInMinutes = 5; // 5 minutes par defaut
        }

        [DataMember]
        public bool Ring
        {
            get { return _Ring; }
            set
            {
                // NotifyPropertyChanged is called only on a real change; the other three setters
                // use the same guard.
                if (_Ring != value)
                {
                    _Ring = value;
                    NotifyPropertyChanged(nameof(Ring));
                }
            }
        }

        [DataMember]
        public int RingToneIndex
        {
            get { return _RingToneIndex; }
            set
            {
                if (_RingToneIndex != value)
                {
                    _RingToneIndex = value;
                    NotifyPropertyChanged(nameof(RingToneIndex));
                }
            }
        }

        /// <summary>
        /// 0 => Illimité
        /// </summary>
        [DataMember]
        public int NotificationLimitInMinutes
        {
            get { return _NotificationLimitInMinutes; }
            set
            {
                if (_NotificationLimitInMinutes != value)
                {
                    _NotificationLimitInMinutes = value;
                    NotifyPropertyChanged(nameof(NotificationLimitInMinutes));
                }
            }
        }

        /// <summary>
        /// 0 => Illimité
        /// </summary>
        [DataMember]
        public int ValidationLimitInMinutes
        {
            get { return _ValidationLimitInMinutes; }
            set
            {
                if (_ValidationLimitInMinutes != value)
                {
                    _ValidationLimitInMinutes = value;
                    NotifyPropertyChanged(nameof(ValidationLimitInMinutes));
                }
            }
        }

        /// <summary>
        /// A limit of 0 or less disables expiry; with 30 minutes, a cart created at 10:00 becomes
        /// obsolete only after the local clock passes 10:30.
        /// </summary>
        public bool IsCartObsolete(DateTime createDateTime)
        {
            if (ValidationLimitInMinutes > 0)
            {
                DateTime limit = createDateTime.AddMinutes(ValidationLimitInMinutes);

                if (DateTime.Now > limit)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A stop date later than creation expires the notification whatever the limit; an equal or
        /// earlier stop date is ignored and the limit decides, e.g. created 10:00 with limit 5
        /// means obsolete after 10:05.
        /// </summary>
        public bool IsNotificationObsolete(DateTime createDateTime, DateTime? stopNotificationDate = null)
        {
            if (stopNotificationDate != null && stopNotificationDate.Value > createDateTime)
            {
                return true;
            }
            else if (NotificationLimitInMinutes > 0)
            {
                DateTime limit = createDateTime.AddMinutes(NotificationLimitInMinutes);

                if (DateTime.Now > limit)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public override string ToString()
        {
            return Serialize(this);
        }
    }

    public class CartMachineSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private CartMachineConfig _Config;

        public CartMachineSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }

        /// <summary>
        /// Cart settings live only in OpeConfig, so TechConfig is cleared; reading Config here
        /// supplies defaults if nothing was loaded.
        /// </summary>
        public override void Synchronize()
        {
            SystemConfigurationState.TechConfig = null;
            SystemConfigurationState.OpeConfig = Config.ToString();
        }

        /// <summary>
        /// Unsynchronised edits are lost because the next Config read reparses OpeConfig, so call
        /// Synchronize first to keep them.
        /// </summary>
        public void CancelChanges()
        {
            _Config = null;
        }

        public CartMachineConfig Config
        {
            get
            {
                if (_Config == null)
                {
                    // Empty text or a JSON null both fall back to a default instance, so this
                    // property never returns null.
                    CartMachineConfig machineConfig = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? CartMachineConfig.Deserialize(SystemConfigurationState.OpeConfig) : null;

                    if (machineConfig == null) machineConfig = new CartMachineConfig();

                    _Config = machineConfig;
                }

                return _Config;
            }
        }
        public override string Info
        {
            get
            {
                return null;
            }
        }
    }
}
