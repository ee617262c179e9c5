/*
 * Lazily turns the OpeConfig text of a SystemConfigurationState into a BookingConfig and caches it
 * for editing. Empty text or a null parse result gives a default config. Synchronize serializes
 * the cached object back into OpeConfig and sets TechConfig to null. CancelChanges discards
 * unsaved edits by clearing the cache, so the next Config read reparses OpeConfig.
 */
using System;

namespace Brimera.Objects
{
    public class BookingSystemConfigurationStateManager
        : SystemConfigurationStateManager
    {
        private BookingConfig _Config = null;

        public BookingSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            :base(systemConfigurationState)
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

        public BookingConfig Config
        {
            get
            {
                if (_Config == null)
                {
                    var config = !String.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig) ? BookingConfig.Deserialize(this.SystemConfigurationState.OpeConfig) : null;
                    if (config == null) config = new Objects.BookingConfig();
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
