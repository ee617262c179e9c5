/*
 * Holds a cash machine's settings for one configuration state: the peripheral is parsed from
 * TechConfig and the options from OpeConfig, each on first access, then cached and written back by
 * Synchronize.
 */
namespace Brimera.Objects
{
    public class CashAutomateSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private PosComPeripheric _Peripheric;
        private CashAutomateOptions _Options;

        public CashAutomateSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }

        /// <summary>
        /// Both getters run here, so a state with no stored text gets defaults on its first sync.
        /// </summary>
        public override void Synchronize()
        {
            SystemConfigurationState.TechConfig = Peripheric.ToString();
            SystemConfigurationState.OpeConfig = Options.ToString();
        }

        public PosComPeripheric Peripheric
        {
            get
            {
                if (_Peripheric == null)
                {
                    PosComPeripheric peripheric = !string.IsNullOrEmpty(SystemConfigurationState.TechConfig) ? PosComPeripheric.Deserialize(SystemConfigurationState.TechConfig) : null;

                    // With nothing stored, a local peripheral is built on the loopback address and
                    // port 1714, named after the configuration item found by the state's code.
                    if (peripheric == null)
                    {
                        peripheric = new PosComPeripheric();
                        peripheric.Name = SystemConfigurationItem.GetByCode(SystemConfigurationState.SystemConfigurationItemCode).Name;
                        peripheric.Ip = "127.0.0.1";
                        peripheric.TcpIpPort = 1714;
                    }

                    _Peripheric = peripheric;
                }

                return _Peripheric;
            }
        }
        public CashAutomateOptions Options
        {
            get
            {
                if (_Options == null)
                {
                    // Nothing clears these caches, so the stored text is read at most once per
                    // manager.
                    CashAutomateOptions options = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? CashAutomateOptions.Deserialize(SystemConfigurationState.OpeConfig) : null;

                    if (options == null) options = new CashAutomateOptions();

                    _Options = options;
                }

                return _Options;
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
