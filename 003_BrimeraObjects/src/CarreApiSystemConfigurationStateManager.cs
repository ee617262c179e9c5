/*
 * Bridges a SystemConfigurationState and an editable CarreApiConfig. The first Config read parses
 * OpeConfig, or creates a default object when the text is empty or parses to null, and keeps the
 * result. Synchronize stores that object's JSON in OpeConfig and nulls TechConfig. CancelChanges
 * clears the cached object, so edits not yet synchronized are lost and OpeConfig is read again.
 */
using System;

namespace Brimera.Objects
{
    public class CarreApiSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private CarreApiConfig _Config = null;

        public CarreApiSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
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

        public CarreApiConfig Config
        {
            get
            {
                if (_Config == null)
                {
                    var config = !String.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig) ? CarreApiConfig.Deserialize(this.SystemConfigurationState.OpeConfig) : null;
                    if (config == null) config = new Objects.CarreApiConfig();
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
