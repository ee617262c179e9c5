/*
 * Manages a balance peripheral's settings, stored as two strings on a SystemConfigurationState:
 * TechConfig holds the PosComPeripheric and OpeConfig holds the BalanceOptions. Each is
 * deserialized on first access and then cached. Callers edit the cached objects, and Synchronize
 * writes their ToString() results back. Edits reach the state only after Synchronize runs.
 */
using Brimera.ApplicationObjects;
using Brimera.Common;

namespace Brimera.Objects
{
    public class BalanceSystemConfigurationStateManager : SystemConfigurationStateManager
    {

        public BalanceSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) :
            base(systemConfigurationState)
        {

        }

        public override void Synchronize()
        {
            this.SystemConfigurationState.TechConfig = Peripheric.ToString();
            this.SystemConfigurationState.OpeConfig = Options.ToString();
        }

        /// <summary>
        /// Cached after the first read, so later changes to TechConfig itself are not picked up by
        /// this instance.
        /// </summary>
        private PosComPeripheric _Peripheric;
        public PosComPeripheric Peripheric
        {
            get
            {
                if (_Peripheric == null)
                {
                    // An empty or null TechConfig skips deserialization. A null result in either
                    // case is replaced by a new default peripheric.
                    var tmp = !string.IsNullOrEmpty(this.SystemConfigurationState.TechConfig) ? PosComPeripheric.Deserialize(this.SystemConfigurationState.TechConfig) : null;

                    if (tmp == null)
                        tmp = new PosComPeripheric();

                    _Peripheric = tmp;
                }

                return _Peripheric;
            }
        }

        private BalanceOptions _Options;
        public BalanceOptions Options
        {
            get
            {
                if (_Options == null)
                {
                    var tmp = !string.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig) ? BalanceOptions.Deserialize(this.SystemConfigurationState.OpeConfig) : null;

                    if (tmp == null)
                        tmp = new BalanceOptions();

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
                    // Shows the peripheric's PortName, for example "ACTIVE : COM3". The property
                    // gives null when the base reports the state inactive.
                    return string.Format("ACTIVE : {0}", Peripheric.PortName);
                }
                else
                    return null;
            }
        }
    }
}
