using System.Linq;

namespace Brimera.Objects
{
    /// <summary>
    /// Represents a PreparationProfils system configuration state manager.
    /// </summary>
    public class PreparationProfilsSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private PreparationProfils _Profils;

        /// <summary>
        /// Gets the new instance of the preparation profils system configuration state manager
        /// </summary>
        /// <param name="systemConfigurationState"></param>
        public PreparationProfilsSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {

        }

        /// <summary>
        /// Stores and synchronizes in the inner state the Profils.
        /// Profils are in OpeConfig.
        /// </summary>
        public override void Synchronize()
        {
            // TechConfig is cleared so that only OpeConfig holds the profiles.
            this.SystemConfigurationState.TechConfig = null;
            // Reading Profils here loads or creates them first, so an untouched manager still
            // writes a complete profile set.
            this.SystemConfigurationState.OpeConfig = this.Profils.ToString();
        }

        /// <summary>
        /// Discards all changes from the config.
        /// </summary>
        public void CancelChanges()
        {
            // Dropping the cache makes the next read reload from OpeConfig. In-memory edits not
            // yet synchronized are lost.
            _Profils = null;
        }

        /// <summary>
        /// Gets the preparation profils.
        /// </summary>
        public PreparationProfils Profils
        {
            get
            {
                if (_Profils == null)
                {
                    // The collection is loaded lazily and cached. An empty OpeConfig, or JSON that
                    // deserializes to null, yields the default four profiles.
                    PreparationProfils pp = (!string.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig)) ? PreparationProfils.Deserialize(this.SystemConfigurationState.OpeConfig) : null;
                    if (pp == null)
                        pp = new PreparationProfils();

                    _Profils = pp;
                }
                return _Profils;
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
