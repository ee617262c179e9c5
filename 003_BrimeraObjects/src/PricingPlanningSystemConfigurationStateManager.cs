/*
 * Exposes a PricingPlanningConfig kept as JSON in OpeConfig: Config deserializes it on first read
 * and caches it, and Synchronize serializes the cached instance back.
 */
using System;

using Brimera.Objects;

using Newtonsoft.Json;

using Brimera.Common;

namespace Brimera.Objects
{
    public class PricingPlanningSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private PricingPlanningConfig _Config;

        public PricingPlanningSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        #region implemented abstract members of BaseApplicationObjectDto

        public override void Synchronize()
        {
            // Reading Config here loads it if it was never touched, so an untouched manager writes
            // back round-tripped JSON.
            SystemConfigurationState.OpeConfig = Config.ToString();
        }

        #endregion

        #region Objects

        public PricingPlanningConfig Config
        {
            get 
            {
                if (_Config == null)
                {
                    // An empty OpeConfig skips deserialization; that and a null result both leave
                    // a new default config, so Config is never null.
                    PricingPlanningConfig config = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? PricingPlanningConfig.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    if (config == null)
                        config = new PricingPlanningConfig();

                    _Config = config;
                }
                return _Config;
            }
        }

        #endregion

        #region Information

        public override String Info
        {
            // Info is the stored JSON string, so it reflects edits to Config only after
            // Synchronize.
            get { return SystemConfigurationState.OpeConfig; }
        }

        #endregion
    }
}
