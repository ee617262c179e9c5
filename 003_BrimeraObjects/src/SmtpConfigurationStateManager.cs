/*
 * Keeps an SmtpConfig in the state's TechConfig, loaded once and cached. Each Synchronize clears
 * OpeConfig.
 */
using Brimera.ApplicationObjects;
using Brimera.Common;

namespace Brimera.Objects
{
    public class SmtpConfigurationStateManager : SystemConfigurationStateManager
    {

        public SmtpConfigurationStateManager(SystemConfigurationState systemConfigurationState) :
            base(systemConfigurationState)
        {

        }

        public override void Synchronize()
        {
            this.SystemConfigurationState.TechConfig = SmtpConfig.ToString();
            // This manager does not use OpeConfig, so it is nulled on every call.
            this.SystemConfigurationState.OpeConfig = null;
        }

        private SmtpConfig _SmtpConfig;
        public SmtpConfig SmtpConfig
        {
            get
            {
                if (_SmtpConfig == null)
                {
                    // An empty TechConfig skips parsing, and a null result becomes a new
                    // SmtpConfig with IsCustomSmtp false.
                    var tmp = !string.IsNullOrEmpty(this.SystemConfigurationState.TechConfig) ? SmtpConfig.Deserialize(this.SystemConfigurationState.TechConfig) : null;

                    if (tmp == null)
                        tmp = new SmtpConfig();

                    _SmtpConfig = tmp;
                }

                return _SmtpConfig;
            }
        }

        public override string Info
        {
            get
            {
                // Unlike most managers here, this does not check IsActive. A custom SMTP shows
                // CustomSmtpEmail; otherwise a fixed built-in sender is shown. As a result, Info
                // is never null.
                if(SmtpConfig.IsCustomSmtp)
                {
                    return string.Format("COMPTE : {0}", SmtpConfig.CustomSmtpEmail);
                }
                else
                {
                    return string.Format("COMPTE : {0}", "noreply@mailer.example");
                }
            }
        }
    }
}
