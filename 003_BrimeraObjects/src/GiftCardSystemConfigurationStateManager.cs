/*
 * Wraps a SystemConfigurationState for gift cards. Config lazily parses OpeConfig into a cached
 * GiftCardConfig, edits go to that cached object, and Synchronize writes it back as JSON while
 * clearing TechConfig. CancelChanges drops the cache so the next read re-parses the stored text.
 */
namespace Brimera.Objects
{
    public class GiftCardSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private GiftCardConfig _Config;

        #region Properties

        public GiftCardSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }

        public override void Synchronize()
        {
            SystemConfigurationState.TechConfig = null;
            SystemConfigurationState.OpeConfig = Config.ToString();
        }

        public void CancelChanges()
        {
            _Config = null;
        }


        public GiftCardConfig Config
        {
            get
            {
                // The ?? covers Deserialize returning null for the JSON literal null, so Config
                // never yields null.
                if (_Config == null)
                    _Config = (!string.IsNullOrEmpty(SystemConfigurationState.OpeConfig)
                                    ? GiftCardConfig.Deserialize(SystemConfigurationState.OpeConfig)
                                    : null) ?? new GiftCardConfig();
                return _Config;
            }
        }

        public override string Info
        {
            get { return null; }
        }
        #endregion
    }
}
