/*
 * Manages a ScoringConfigV2 stored as JSON in OpeConfig, loaded once on first access, cached, and
 * written back by Synchronize.
 */
using System;
using Brimera.Common;

namespace Brimera.Objects
{
    public class ScoringSystemV2ConfigurationStateManager : SystemConfigurationStateManager
    {
        private ScoringConfigV2 _config;

        public ScoringSystemV2ConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        #region implemented abstract members of BaseApplicationObjectDto

        public override void Synchronize()
        {
            SystemConfigurationState.OpeConfig = Config.ToString();
        }

        #endregion

        #region Objects

        public ScoringConfigV2 Config
        {
            get 
            {
                if (_config == null)
                {
                    ScoringConfigV2 config = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? ScoringConfigV2.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    // Without stored data the default is a OneYear config whose Data array has one
                    // element. That element is null, since decimal? defaults to null.
                    _config = config ?? new ScoringConfigV2
                    {
                        Type = ScoringConfigType.OneYear,
                        Data = new decimal?[1]
                    };
                }
                return _config;
            }
        }

        #endregion

        #region Information

        /// <summary>
        /// Returns the stored JSON text, not a rendering of the cached Config.
        /// </summary>
        public override String Info => SystemConfigurationState.OpeConfig;

        #endregion
    }
}
