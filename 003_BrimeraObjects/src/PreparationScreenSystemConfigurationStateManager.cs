using System.Linq;

namespace Brimera.Objects
{
    /// <summary>
    /// Represents a PreparationScreenConfig system configuration state manager.
    /// </summary>
    public class PreparationScreenSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private PreparationScreenConfig _Config;

        /// <summary>
        /// Gets the new instance of the preparation screen system configuration state manager
        /// </summary>
        /// <param name="systemConfigurationState"></param>
        public PreparationScreenSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {

        }

        /// <summary>
        /// Stores and synchronizes in the inner state the Config.
        /// Config are in OpeConfig.
        /// </summary>
        public override void Synchronize()
        {
            // TechConfig is cleared so that only OpeConfig holds the screen options.
            this.SystemConfigurationState.TechConfig = null;
            // Reading Config here loads or creates it first, so an untouched manager still writes
            // a complete set of options.
            this.SystemConfigurationState.OpeConfig = this.Config.ToString();
        }

        /// <summary>
        /// Discards all changes from the config.
        /// </summary>
        public void CancelChanges()
        {
            // Dropping the cache makes the next read reload from OpeConfig. In-memory edits not
            // yet synchronized are lost.
            _Config = null;
        }

        /// <summary>
        /// Gets the preparation screen config.
        /// </summary>
        public PreparationScreenConfig Config
        {
            get
            {
                if (_Config == null)
                {
                    // The config is loaded lazily and cached. An empty OpeConfig, or JSON that
                    // deserializes to null, yields a config with every option off.
                    PreparationScreenConfig pp = (!string.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig)) ? PreparationScreenConfig.Deserialize(this.SystemConfigurationState.OpeConfig) : null;
                    if (pp == null)
                        pp = new PreparationScreenConfig();

                    _Config = pp;
                }
                return _Config;
            }
        }
        
        /// <summary>
        /// No info for this one.
        /// </summary>
        public override string Info
        {
            get { return null; }
        }
    }
}
