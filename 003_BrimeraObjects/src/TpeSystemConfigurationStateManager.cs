/*
 * Manages an entry whose connection is PosComPeripheric JSON in TechConfig and whose settings are
 * TpeOptions JSON in OpeConfig. Both are deserialized once, on first access, and cached, with
 * defaults for empty or null-yielding strings. A new peripheric is named from the configuration
 * item found by the entry's item code. Synchronize serializes both back, and Info reports the port
 * of an active entry.
 */
using System;

using Brimera.Objects;

using Newtonsoft.Json;

using Brimera.Common;
using Newtonsoft.Json.Bson;

namespace Brimera.Objects
{
    public class TpeSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private PosComPeripheric _Peripheric;
        private TpeOptions _Options;

        public TpeSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        #region implemented abstract members of BaseApplicationObjectDto

        public override void Synchronize()
        {
            SystemConfigurationState.TechConfig = Peripheric.ToString();
            // Both reads go through the lazy getters, so this works even if neither object was
            // accessed before.
            SystemConfigurationState.OpeConfig = Options.ToString();
        }

        #endregion

        #region Objects

        public PosComPeripheric Peripheric
        {
            get 
            {
                if (_Peripheric == null)
                {
                    PosComPeripheric peripheric = !string.IsNullOrEmpty(SystemConfigurationState.TechConfig) ? PosComPeripheric.Deserialize(SystemConfigurationState.TechConfig) : null;
                    if (peripheric == null)
                    {
                        peripheric = new PosComPeripheric();
                        peripheric.Name = SystemConfigurationItem.GetByCode(SystemConfigurationState.SystemConfigurationItemCode).Name;
                    }

                    _Peripheric = peripheric;
                }
                return _Peripheric;
            }
        }


        public TpeOptions Options
        {
            get
            {
                if (_Options == null)
                {
                    // An empty OpeConfig bypasses TpeOptions.Deserialize entirely.
                    TpeOptions options = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? TpeOptions.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    if (options == null)
                        options = new TpeOptions();

                    _Options = options;
                }
                return _Options;
            }
        }

        #endregion

        #region Information

        public override String Info
        {
            get 
            {
                if (IsActive)
                {
                    // Only PortName is consulted, whatever other connection flags the peripheric
                    // has; an inactive entry yields null.
                    return string.Format("ACTIVE SUR PORT : {0}", Peripheric.PortName);
                }
                else
                    return null;
            }
        }

        #endregion

        #region Setters



        #endregion

        #region Extensions

        public String Name
        {
            get
            {
                // The item-name fallback covers a peripheric loaded from JSON with an empty Name;
                // a peripheric created by the fallback already carries that same name.
                return String.IsNullOrEmpty(Peripheric.Name) ? SystemConfigurationItem.GetByCode(SystemConfigurationState.SystemConfigurationItemCode).Name : Peripheric.Name;
            }
        }

        #endregion


    }
}
