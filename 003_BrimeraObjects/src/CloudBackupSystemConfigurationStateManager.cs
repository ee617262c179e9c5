/*
 * Loads a CloudBackupConfig from the state's OpeConfig once and caches it. Synchronize writes its
 * ToString() back and clears TechConfig.
 */
using Brimera.ApplicationObjects;
using Brimera.Common;

namespace Brimera.Objects
{
    public class CloudBackupSystemConfigurationStateManager : SystemConfigurationStateManager
    {

        public CloudBackupSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) :
            base(systemConfigurationState)
        {

        }

        public override void Synchronize()
        {
            this.SystemConfigurationState.TechConfig = null;
            this.SystemConfigurationState.OpeConfig = Options.ToString();
        }

        private CloudBackupConfig _Options;
        public CloudBackupConfig Options
        {
            get
            {
                if (_Options == null)
                {
                    // A null or empty OpeConfig, or a null Deserialize result, leaves a new
                    // default config.
                    var tmp = !string.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig) ? CloudBackupConfig.Deserialize(this.SystemConfigurationState.OpeConfig) : null;

                    if (tmp == null)
                        tmp = new CloudBackupConfig();

                    _Options = tmp;
                }

                return _Options;
            }
        }

        public override string Info
        {
            get
            {
                // Returns null whether or not the state is active, so this manager offers no
                // summary text.
                return null;
            }
        }
    }
}
