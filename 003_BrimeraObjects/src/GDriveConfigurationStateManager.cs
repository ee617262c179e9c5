/*
 * Pairs account credentials with mailing options for one configuration state. ConnectionGData is
 * read from TechConfig and GDataOptions from OpeConfig, each deserialized on first access and
 * cached. Synchronize serializes both back, so edits made through the properties reach the state
 * only after it runs.
 */
using Brimera.ApplicationObjects;
using Brimera.Common;

namespace Brimera.Objects
{
    public class GDriveConfigurationStateManager : SystemConfigurationStateManager
    {

        public GDriveConfigurationStateManager(SystemConfigurationState systemConfigurationState) :
            base(systemConfigurationState)
        {

        }

        public override void Synchronize()
        {
            this.SystemConfigurationState.TechConfig = ConnectionGData.ToString();
            this.SystemConfigurationState.OpeConfig = Options.ToString();
        }

        private ConnectionGData _ConnectionGData;
        public ConnectionGData ConnectionGData
        {
            get
            {
                if (_ConnectionGData == null)
                {
                    // Falls back to a blank ConnectionGData when TechConfig is empty or yields
                    // null, so Mail may be null.
                    var tmp = !string.IsNullOrEmpty(this.SystemConfigurationState.TechConfig) ? ConnectionGData.Deserialize(this.SystemConfigurationState.TechConfig) : null;

                    if (tmp == null)
                        tmp = new ConnectionGData();

                    _ConnectionGData = tmp;
                }

                return _ConnectionGData;
            }
        }

        private GDataOptions _Options;
        public GDataOptions Options
        {
            get
            {
                if (_Options == null)
                {
                    // Same lazy load for the options; the cached instance is reused even if
                    // OpeConfig is replaced later.
                    var tmp = !string.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig) ? GDataOptions.Deserialize(this.SystemConfigurationState.OpeConfig) : null;

                    if (tmp == null)
                        tmp = new GDataOptions();

                    _Options = tmp;
                }

                return _Options;
            }
        }

        public override string Info
        {
            get
            {
                if (IsActive)
                {
                    // Shows the account as "COMPTE : " followed by Mail, and null when the state
                    // is inactive.
                    return string.Format("COMPTE : {0}", ConnectionGData.Mail);
                }
                else
                    return null;
            }
        }
    }
}
