/*
 * Wraps a SystemConfigurationState for MyLemonadeConfig. Config lazily parses OpeConfig and caches
 * the object, Synchronize writes its JSON back and sets TechConfig to null, and CancelChanges
 * drops the cache.
 */
namespace Brimera.Objects
{
    public class MyLemonadeConfigurationStateManager : SystemConfigurationStateManager
    {
        private MyLemonadeConfig _Config;

        #region Properties

        public MyLemonadeConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }

        /// <summary>
        /// Reads Config first when nothing is cached, so syncing right after CancelChanges
        /// re-serializes the stored settings, or writes defaults when OpeConfig is empty.
        /// </summary>
        public override void Synchronize()
        {
            SystemConfigurationState.TechConfig = null;
            SystemConfigurationState.OpeConfig = Config.ToString();
        }

        public void CancelChanges()
        {
            _Config = null;
        }

        public MyLemonadeConfig Config
        {
            get
            {
                if (_Config == null)
                    _Config = (!string.IsNullOrEmpty(SystemConfigurationState.OpeConfig)
                                    ? MyLemonadeConfig.Deserialize(SystemConfigurationState.OpeConfig)
                                    : null) ?? new MyLemonadeConfig();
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
