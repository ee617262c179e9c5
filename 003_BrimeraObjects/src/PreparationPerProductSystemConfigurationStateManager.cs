/*
 * Keeps PreparationPerProductOptions in the state's OpeConfig, deserialized once on first access.
 * Synchronize writes the ToString() result back and also clears TechConfig.
 */
using Brimera.ApplicationObjects;
using Brimera.Common;

namespace Brimera.Objects
{
    public class PreparationPerProductSystemConfigurationStateManager : SystemConfigurationStateManager
    {

        public PreparationPerProductSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) :
            base(systemConfigurationState)
        {

        }

        public override void Synchronize()
        {
            this.SystemConfigurationState.TechConfig = null;
            this.SystemConfigurationState.OpeConfig = Options.ToString();
        }

        /// <summary>
        /// Cached for the manager's lifetime; Synchronize reads this same instance.
        /// </summary>
        private PreparationPerProductOptions _Options;
        public PreparationPerProductOptions Options
        {
            get
            {
                if (_Options == null)
                {
                    // An empty OpeConfig skips parsing. The new-instance fallback gives an empty
                    // product list and a status value of 5.
                    var tmp = !string.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig) ? PreparationPerProductOptions.Deserialize(this.SystemConfigurationState.OpeConfig) : null;

                    if (tmp == null)
                        tmp = new PreparationPerProductOptions();

                    _Options = tmp;
                }

                return _Options;
            }
        }

        public override string Info
        {
            get
            {
                // No summary text is offered, whether the state is active or not.
                return null;
            }
        }
    }
}
