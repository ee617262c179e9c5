/*
 * Combines a PosComPeripheric, read from TechConfig, with StepVoucherOptions, read from OpeConfig.
 * Each is deserialized on first access and cached, and Synchronize writes both back as strings.
 */
using Brimera.ApplicationObjects;
using Brimera.Common;

namespace Brimera.Objects
{
    public class StepVoucherSystemConfigurationStateManager : SystemConfigurationStateManager
    {

        public StepVoucherSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) :
            base(systemConfigurationState)
        {

        }

        public override void Synchronize()
        {
            this.SystemConfigurationState.TechConfig = Peripheric.ToString();
            this.SystemConfigurationState.OpeConfig = Options.ToString();
        }

        private PosComPeripheric _Peripheric;
        public PosComPeripheric Peripheric
        {
            get
            {
                if (_Peripheric == null)
                {
                    // An empty TechConfig or a null result gives a new PosComPeripheric.
                    var tmp = !string.IsNullOrEmpty(this.SystemConfigurationState.TechConfig) ? PosComPeripheric.Deserialize(this.SystemConfigurationState.TechConfig) : null;

                    if (tmp == null)
                        tmp = new PosComPeripheric();

                    _Peripheric = tmp;
                }

                return _Peripheric;
            }
        }

        /// <summary>
        /// Cached for this manager; Synchronize serializes this same instance.
        /// </summary>
        private StepVoucherOptions _Options;
        public StepVoucherOptions Options
        {
            get
            {
                if (_Options == null)
                {
                    // The null check below matters because StepVoucherOptions.Deserialize can
                    // return null. With it, a missing config falls back to the constructor
                    // defaults, such as DurationInDay 30.
                    var tmp = !string.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig) ? StepVoucherOptions.Deserialize(this.SystemConfigurationState.OpeConfig) : null;

                    if (tmp == null)
                        tmp = new StepVoucherOptions();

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
                    // Only the word ACTIVE, with no port or option detail; null when inactive.
                    return string.Format("ACTIVE");
                }
                else
                    return null;
            }
        }
    }
}
