/*
 * Holds CashTracerOptions in the state's OpeConfig, loaded lazily and cached, and sets the
 * options' CashTracerManager to this manager. NotifyInfoChanged lets outside code raise the Info
 * change without synchronizing.
 */
using Brimera.Common;

namespace Brimera.Objects
{
    public class CashTracerSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        public CashTracerSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) :
            base(systemConfigurationState)
        {

        }

        public override void Synchronize()
        {
            // Unlike most managers here, this one leaves TechConfig untouched. Info is announced
            // again because its text comes from the options.
            this.SystemConfigurationState.OpeConfig = Options.ToString();

            this.NotifyPropertyChanged("Info");
        }

        public void NotifyInfoChanged()
        {
            this.NotifyPropertyChanged("Info");
        }

        private CashTracerOptions _Options;
        public CashTracerOptions Options
        {
            get
            {
                if (_Options == null)
                {
                    var tmp = !string.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig) ? CashTracerOptions.Deserialize(this.SystemConfigurationState.OpeConfig) : null;

                    if (tmp == null)
                        tmp = new CashTracerOptions();

                    _Options = tmp;
                }

                // Assigned on every read, not only at creation, so a freshly deserialized options
                // object always gets the link.
                _Options.CashTracerManager = this;

                return _Options;
            }
        }

        public override string Info
        {
            get
            {
                if (IsActive)
                {
                    return string.Format("ACTIVE : {0}", Options.GetConfigurationAsString());
                }
                else
                    return null;
            }
        }
    }
}
