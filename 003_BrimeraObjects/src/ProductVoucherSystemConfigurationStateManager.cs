namespace Brimera.Objects
{
    /// <summary>
    /// Represents a ProductVoucherOptions system configuration state manager.
    /// </summary>
    public class ProductVoucherSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private ProductVoucherOptions _Options;

        /// <summary>
        /// Gets the new instance of the product voucher system configuration state manager
        /// </summary>
        /// <param name="systemConfigurationState"></param>
        public ProductVoucherSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {

        }

        /// <summary>
        /// Stores and synchronizes in the inner state the options.
        /// Options are in OpeConfig.
        /// </summary>
        public override void Synchronize()
        {
            // Only OpeConfig is written here, and TechConfig keeps whatever it already held.
            this.SystemConfigurationState.OpeConfig = this.Options.ToString();
        }

        /// <summary>
        /// Gets the product voucher options.
        /// </summary>
        public ProductVoucherOptions Options
        {
            get
            {
                if (_Options == null)
                {
                    // The options are loaded lazily and cached for the life of this manager, since
                    // nothing here clears the cache. An empty OpeConfig, or a null result, gives
                    // new default options.
                    ProductVoucherOptions pvo = (!string.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig)) ? ProductVoucherOptions.Deserialize(this.SystemConfigurationState.OpeConfig) : null;
                    if (pvo == null)
                        pvo = new ProductVoucherOptions();

                    _Options = pvo;
                }
                return _Options;
            }
        }
        
        /// <summary>
        /// No info for this one.
        /// </summary>
        public override string Info
        {
            // Null is returned on purpose, since this manager provides no info text.
            get { return null; }
        }
    }
}
