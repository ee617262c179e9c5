/*
 * Lazily loads ProductBarCodeOptions from OpeConfig and caches it. Synchronize writes it back and
 * nulls TechConfig, which this manager never reads.
 */
using Brimera.ApplicationObjects;
using Brimera.Common;

namespace Brimera.Objects
{
    public class ProductBarCodeConfigurationStateManager : SystemConfigurationStateManager
    {

        public ProductBarCodeConfigurationStateManager(SystemConfigurationState systemConfigurationState) :
            base(systemConfigurationState)
        {

        }

        public override void Synchronize()
        {
            this.SystemConfigurationState.TechConfig = null;
            this.SystemConfigurationState.OpeConfig = Options.ToString();
        }

        /// <summary>
        /// One instance per manager; edits to it are persisted only by Synchronize.
        /// </summary>
        private ProductBarCodeOptions _Options;
        public ProductBarCodeOptions Options
        {
            get
            {
                if (_Options == null)
                {
                    // Deserialize is called only for non-empty text, and any null outcome is
                    // replaced by a new ProductBarCodeOptions.
                    var tmp = !string.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig) ? ProductBarCodeOptions.Deserialize(this.SystemConfigurationState.OpeConfig) : null;

                    if (tmp == null)
                        tmp = new ProductBarCodeOptions();

                    _Options = tmp;
                }

                return _Options;
            }
        }

        public override string Info
        {
            get
            {
                // Always null, so there is no summary text regardless of IsActive.
                return null;
            }
        }
    }
}
