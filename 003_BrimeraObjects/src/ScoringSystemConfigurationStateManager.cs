/*
 * Wraps a ScoringConfig held as JSON in OpeConfig; Config loads it on first read and caches it,
 * and Synchronize writes the cached instance back.
 */
using System;

using Brimera.Objects;

using Newtonsoft.Json;

using Brimera.Common;

namespace Brimera.Objects
{
    public class ScoringSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private ScoringConfig _Config;

        public ScoringSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        #region implemented abstract members of BaseApplicationObjectDto

        public override void Synchronize()
        {
            // Overwrites OpeConfig completely with the cached object's serialization.
            SystemConfigurationState.OpeConfig = Config.ToString();
        }

        #endregion

        #region Objects

        public ScoringConfig Config
        {
            get 
            {
                if (_Config == null)
                {
                    // A non-empty string that deserializes to null is treated the same as an empty
                    // one and gives a default ScoringConfig.
                    ScoringConfig config = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? ScoringConfig.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    if (config == null)
                        config = new ScoringConfig();

                    _Config = config;
                }
                return _Config;
            }
        }

        #endregion

        #region Information

        public override String Info
        {
            // Info is the raw OpeConfig text, which lags behind Config until Synchronize has run.
            get { return SystemConfigurationState.OpeConfig; }
        }

        #endregion
    }
}
