/*
 * Keeps a BrimeraWebAppConfig in the OpeConfig text of a SystemConfigurationState. Config
 * deserializes that text once on first read, and Synchronize writes the config's ToString() output
 * back, leaving TechConfig untouched.
 */
using Brimera.ApplicationObjects;
using Brimera.Common;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    public class BrimeraWebAppsSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private BrimeraWebAppConfig _Config;

        public BrimeraWebAppsSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }

        public override void Synchronize()
        {
            SystemConfigurationState.OpeConfig = this.Config.ToString();
        }

        public BrimeraWebAppConfig Config
        {
            get
            {
                if (_Config == null)
                {
                    // Empty text and a null result from Deserialize both lead to a new default
                    // config, so Config never returns null.
                    _Config = (!string.IsNullOrEmpty(SystemConfigurationState.OpeConfig)) ? BrimeraWebAppConfig.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    if (_Config == null)
                        _Config = new BrimeraWebAppConfig();
                }

                return _Config;
            }
        }

        /// <summary>
        /// Reports the stored configuration text itself, which changes only after Synchronize runs.
        /// </summary>
        public override string Info
        {
            get { return this.SystemConfigurationState.OpeConfig; }
        }
    }
}
