/*
 * Keeps an editable ApaleoConfig for one SystemConfigurationState and stores it back as JSON.
 * Config parses OpeConfig on its first read and caches the object, and all edits go to that cached
 * instance. Synchronize writes its JSON to OpeConfig and clears TechConfig. CancelChanges drops
 * the cache, so the next read reparses the last stored OpeConfig.
 */
using System;

namespace Brimera.Objects
{
    public class ApaleoSystemConfigurationStateManager
        : SystemConfigurationStateManager
    {
        private ApaleoConfig _Config = null;

        public ApaleoSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            :base(systemConfigurationState)
        {

        }

        public override void Synchronize()
        {
            this.SystemConfigurationState.TechConfig = null;
            this.SystemConfigurationState.OpeConfig = this.Config.ToString();
        }

        /// <summary>
        /// This has no effect on anything Synchronize has already written to OpeConfig.
        /// </summary>
        public void CancelChanges()
        {
            _Config = null;
        }

        public ApaleoConfig Config
        {
            get
            {
                if (_Config == null)
                {
                    var config = !String.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig) ? ApaleoConfig.Deserialize(this.SystemConfigurationState.OpeConfig) : null;
                    if (config == null) config = new Objects.ApaleoConfig();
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
