/*
 * Manages a cash drawer entry whose connection settings live as PosComPeripheric JSON in
 * TechConfig and whose behaviour settings live as CashDrawerOptions JSON in OpeConfig. Both are
 * deserialized on first access and cached, and each is replaced by a default when its string is
 * empty or yields null. Synchronize pushes both back, and Info builds a short status line from the
 * peripheric when the entry is active.
 */
using System;

using Brimera.Objects;

using Newtonsoft.Json;

using Brimera.Common;
using Newtonsoft.Json.Bson;

namespace Brimera.Objects
{
    public class CashDrawerSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private PosComPeripheric _Peripheric;
        private CashDrawerOptions _Options;

        public CashDrawerSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        #region implemented abstract members of BaseApplicationObjectDto

        public override void Synchronize()
        {
            SystemConfigurationState.TechConfig = Peripheric.ToString();
            SystemConfigurationState.OpeConfig = Options.ToString();
        }

        #endregion

        #region Objects

        public PosComPeripheric Peripheric
        {
            get 
            {
                if (_Peripheric == null)
                {
                    // The fallback creates an unnamed peripheric, unlike the printer managers,
                    // which name theirs from the configuration item.
                    PosComPeripheric peripheric = !string.IsNullOrEmpty(SystemConfigurationState.TechConfig) ? PosComPeripheric.Deserialize(SystemConfigurationState.TechConfig) : null;
                    if (peripheric == null)
                        peripheric = new PosComPeripheric();

                    _Peripheric = peripheric;
                }
                return _Peripheric;
            }
        }

        public CashDrawerOptions Options
        {
            get
            {
                if (_Options == null)
                {
                    CashDrawerOptions options = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? CashDrawerOptions.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    if (options == null)
                        options = new CashDrawerOptions();

                    _Options = options;
                }
                return _Options;
            }
        }


        #endregion

        #region Information

        public override String Info
        {
            get 
            {
                if (IsActive)
                {
                    // TCP/IP takes precedence: a peripheric flagged IsTcpIpPeripheric shows
                    // Ip:TcpIpPort, so with TcpIpPort 9100 the text ends in ":9100". Any other
                    // peripheric shows PortName. Inactive entries return null rather than text.
                    if (Peripheric.IsTcpIpPeripheric)
                        return string.Format("ACTIVE A L'IP : {0}:{1}", Peripheric.Ip, Peripheric.TcpIpPort);
                    else
                        return string.Format("ACTIVE SUR PORT : {0}", Peripheric.PortName);
                }
                else
                    return null;
            }
        }

        #endregion
    }
}
