/*
 * Keeps a WebApiClientCredentialsConfig for one SystemConfigurationState and relies on that type's
 * Deserialize and ToString for the round trip through OpeConfig. Config parses the text once and
 * caches the result, using a new instance when the text is empty or the parse yields null.
 * Synchronize writes the cached object back and clears TechConfig. CancelChanges drops the cache,
 * so the next read starts from the stored text.
 */
using System;

namespace Brimera.Objects
{
    public class CarreWebApiClientCredentialsSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private WebApiClientCredentialsConfig _Config = null;

        public CarreWebApiClientCredentialsSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {

        }

        public override void Synchronize()
        {
            this.SystemConfigurationState.TechConfig = null;
            this.SystemConfigurationState.OpeConfig = this.Config.ToString();
        }

        public void CancelChanges()
        {
            _Config = null;
        }

        public WebApiClientCredentialsConfig Config
        {
            get
            {
                if (_Config == null)
                {
                    var config = !String.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig) ? WebApiClientCredentialsConfig.Deserialize(this.SystemConfigurationState.OpeConfig) : null;
                    if (config == null) config = new WebApiClientCredentialsConfig();
                    _Config = config;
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
