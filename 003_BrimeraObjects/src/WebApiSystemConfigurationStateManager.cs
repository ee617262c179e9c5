/*
 * Stores a WebApiManagerConfig as JSON in OpeConfig; Config deserializes it on first read and
 * caches it, and Synchronize writes the cached object back.
 */
using System;

using Brimera.Objects;

using Newtonsoft.Json;

using Brimera.Common;

namespace Brimera.Objects
{
    public class WebApiSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private WebApiManagerConfig _Config;

        public WebApiSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        #region implemented abstract members of BaseApplicationObjectDto

        public override void Synchronize()
        {
            // Until this runs, changes such as a new ServerIndex exist only in the cached object.
            SystemConfigurationState.OpeConfig = Config.ToString();
        }

        #endregion

        #region Objects

        public WebApiManagerConfig Config
        {
            get 
            {
                if (_Config == null)
                {
                    // The config's own IsActive flag lives inside this JSON and is a different
                    // member from the manager's IsActive.
                    WebApiManagerConfig config = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? WebApiManagerConfig.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    if (config == null)
                        config = new WebApiManagerConfig();

                    _Config = config;
                }
                return _Config;
            }
        }

        #endregion

        #region Information

        public override String Info
        {
            // Info returns the stored JSON, so edits to Config show here only after Synchronize.
            get { return SystemConfigurationState.OpeConfig; }
        }

        #endregion
    }
}
