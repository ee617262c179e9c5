/*
 * Binds a client/server entry's TechConfig and OpeConfig strings to a ClientServerPeripheric and a
 * ClientServerOptions. Each getter deserializes its string on first use and substitutes a new
 * instance when the string is empty or parses to null. It then keeps that instance for later
 * reads. Within this class, Synchronize is the only path from the cached objects back to the
 * strings.
 */
using System;

using Brimera.Objects;

using Newtonsoft.Json;

using Brimera.Common;
using Newtonsoft.Json.Bson;

namespace Brimera.Objects
{
    public class ClientServerSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private ClientServerPeripheric _Peripheric;
        private ClientServerOptions _Options;

        public ClientServerSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        #region implemented abstract members of BaseApplicationObjectDto

        public override void Synchronize()
        {
            // The order of these two lines does not matter: each reads its own cached object and
            // writes its own string.
            SystemConfigurationState.TechConfig = Peripheric.ToString();
            SystemConfigurationState.OpeConfig = Options.ToString();
        }

        #endregion

        #region Objects

        public ClientServerPeripheric Peripheric
        {
            get 
            {
                if (_Peripheric == null)
                {
                    ClientServerPeripheric peripheric = !string.IsNullOrEmpty(SystemConfigurationState.TechConfig) ? ClientServerPeripheric.Deserialize(SystemConfigurationState.TechConfig) : null;
                    if (peripheric == null)
                        peripheric = new ClientServerPeripheric();

                    _Peripheric = peripheric;
                }
                return _Peripheric;
            }
        }

        public ClientServerOptions Options
        {
            get
            {
                if (_Options == null)
                {
                    // Deserialize already returns a new instance for empty input; the empty check
                    // here only skips that call.
                    ClientServerOptions options = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? ClientServerOptions.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    if (options == null)
                        options = new ClientServerOptions();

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
                    // The address shown is the options object's JSON text from ToString, so the
                    // line changes whenever any serialized option changes.
                    return string.Format("ACTIVE A L'ADRESSE : {0}", Options.ToString());
                }
                else
                    return null;
            }
        }

        #endregion
    }
}
