/*
 * Carries the global preparation-sending settings: a PosComPeripheric in TechConfig and
 * PrintToPreparationOptions in OpeConfig, the same option type the kitchen printer manager uses.
 * Each object is deserialized on first access and cached. An absent peripheric is created and
 * named after the configuration item. Synchronize writes both back as JSON, and Info shows a fixed
 * label when the entry is active.
 */
using System;

using Brimera.Objects;

using Newtonsoft.Json;

using Brimera.Common;
using Newtonsoft.Json.Bson;

namespace Brimera.Objects
{
    public class GlobalPreparationOptionsSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private PosComPeripheric _Peripheric;
        private PrintToPreparationOptions _Options;

        public GlobalPreparationOptionsSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        #region implemented abstract members of BaseApplicationObjectDto

        public override void Synchronize()
        {
            SystemConfigurationState.TechConfig = Peripheric.ToString();
            // Both strings are rewritten even if only one object was edited, since each getter
            // returns a cached instance that is then serialized.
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
                        // The item looked up by SystemConfigurationItemCode supplies the default
                        // name only when TechConfig held no usable peripheric.
                        peripheric.Name = SystemConfigurationItem.GetByCode(SystemConfigurationState.SystemConfigurationItemCode).Name;
                    }

                    _Peripheric = peripheric;
                }
                return _Peripheric;
            }
        }


        public PrintToPreparationOptions Options
        {
            get
            {
                if (_Options == null)
                {
                    // A null result from OpeConfig falls back to default options rather than being
                    // cached as null.
                    PrintToPreparationOptions options = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? PrintToPreparationOptions.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    if (options == null)
                        options = new PrintToPreparationOptions();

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
                    // Info returns the constant Name below, not the peripheric's name, so it is
                    // the same for every entry of this type.
                    return Name;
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
                return "OPTIONS ENVOIS PREPARATIONS";
            }
        }

        #endregion


    }
}
