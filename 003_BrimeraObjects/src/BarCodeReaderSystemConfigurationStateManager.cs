/*
 * Manages a barcode reader's settings on one SystemConfigurationState. PosComPeripheric comes from
 * TechConfig and BarCodeReaderOptions from OpeConfig. Each is deserialized once on first access,
 * and Synchronize stores their ToString() output back, so the state holds changes only after that
 * call.
 */
using Brimera.ApplicationObjects;
using Brimera.Common;

namespace Brimera.Objects
{
    public class BarCodeReaderSystemConfigurationStateManager : SystemConfigurationStateManager
    {

        public BarCodeReaderSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) :
            base(systemConfigurationState)
        {

        }

        public override void Synchronize()
        {
            this.SystemConfigurationState.TechConfig = Peripheric.ToString();
            this.SystemConfigurationState.OpeConfig = Options.ToString();
        }

        /// <summary>
        /// Lives for the manager's lifetime; Synchronize reads this same instance, not a fresh copy
        /// from TechConfig.
        /// </summary>
        private PosComPeripheric _Peripheric;
        public PosComPeripheric Peripheric
        {
            get
            {
                if (_Peripheric == null)
                {
                    var tmp = !string.IsNullOrEmpty(this.SystemConfigurationState.TechConfig) ? PosComPeripheric.Deserialize(this.SystemConfigurationState.TechConfig) : null;

                    if (tmp == null)
                        tmp = new PosComPeripheric();

                    _Peripheric = tmp;
                }

                return _Peripheric;
            }
        }

        private BarCodeReaderOptions _Options;
        public BarCodeReaderOptions Options
        {
            get
            {
                if (_Options == null)
                {
                    // Deserialize is skipped for null or empty OpeConfig, and a null outcome
                    // becomes a new BarCodeReaderOptions. Callers therefore always get an object.
                    var tmp = !string.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig) ? BarCodeReaderOptions.Deserialize(this.SystemConfigurationState.OpeConfig) : null;

                    if (tmp == null)
                        tmp = new BarCodeReaderOptions();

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
                    // Reports the port in use while active and null otherwise.
                    return string.Format("ACTIVE : {0}", Peripheric.PortName);
                }
                else
                    return null;
            }
        }
    }
}
