/*
 * Wraps an entry's TechConfig JSON as a MultiPosComPeripheric, parsed on first read and cached for
 * the manager's lifetime. When no stored peripheric exists, the new one is named after the
 * configuration item looked up by the state's item code. Synchronize serializes the cached object
 * back into TechConfig and leaves OpeConfig untouched.
 */
using System;

using Brimera.Objects;

using Newtonsoft.Json;

using Brimera.Common;
using Newtonsoft.Json.Bson;

namespace Brimera.Objects
{
    public class BarDistributionSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private MultiPosComPeripheric _MultiPeripheric;

        public BarDistributionSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        #region implemented abstract members of BaseApplicationObjectDto

        public override void Synchronize()
        {
            // Reading MultiPeripheric first forces the lazy load, so a manager that was never read
            // still writes a round-tripped or default peripheric here.
            SystemConfigurationState.TechConfig = MultiPeripheric.ToString();
        }

        #endregion

        #region Objects

        public MultiPosComPeripheric MultiPeripheric
        {
            get 
            {
                if (_MultiPeripheric == null)
                {
                    MultiPosComPeripheric multiPeripheric = !string.IsNullOrEmpty(SystemConfigurationState.TechConfig) ? MultiPosComPeripheric.Deserialize(SystemConfigurationState.TechConfig) : null;
                    if (multiPeripheric == null)
                    {
                        multiPeripheric = new MultiPosComPeripheric();
                        // Only a freshly created peripheric gets this default name; one read from
                        // JSON keeps whatever Name it carried, even an empty one.
                        multiPeripheric.Name = SystemConfigurationItem.GetByCode(SystemConfigurationState.SystemConfigurationItemCode).Name;
                    }

                    _MultiPeripheric = multiPeripheric;
                }
                return _MultiPeripheric;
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
                    return null;
                }
                else
                    return null;
            }
        }

        #endregion

        #region Setters



        #endregion

        #region Extensions

        public String Name
        {
            get
            {
                return null;
            }
        }

        #endregion


    }
}
