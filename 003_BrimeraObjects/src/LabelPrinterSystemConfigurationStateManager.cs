/*
 * Wraps a SystemConfigurationState for a label printer, splitting it into a LabelPrinterConnection
 * parsed from TechConfig and a LabelPrinterConfig parsed from OpeConfig. Both are lazily parsed
 * and cached, edited in place, and written back together by Synchronize.
 */
namespace Brimera.Objects
{
    public class LabelPrinterSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private LabelPrinterConnection _Connection;
        private LabelPrinterConfig _Config;

        #region Properties

        public LabelPrinterSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }

        /// <summary>
        /// Reading Connection and Config here creates defaults when nothing was cached or stored,
        /// so syncing an empty state writes default JSON into both fields.
        /// </summary>
        public override void Synchronize()
        {
            SystemConfigurationState.TechConfig = Connection.ToString();
            SystemConfigurationState.OpeConfig = Config.ToString();
        }

        /// <summary>
        /// Drops both caches. The next property read re-parses the stored strings, which discards
        /// any edits not yet synchronized.
        /// </summary>
        public void CancelChanges()
        {
            _Connection = null;
            _Config = null;
        }


        public LabelPrinterConnection Connection
        {
            get
            {
                if (_Connection == null)
                    _Connection = (!string.IsNullOrEmpty(SystemConfigurationState.TechConfig)
                                    ? LabelPrinterConnection.Deserialize(SystemConfigurationState.TechConfig)
                                    : null) ?? new LabelPrinterConnection();
                return _Connection;
            }
        }

        public LabelPrinterConfig Config
        {
            get
            {
                if (_Config == null)
                    _Config = (!string.IsNullOrEmpty(SystemConfigurationState.OpeConfig)
                                    ? LabelPrinterConfig.Deserialize(SystemConfigurationState.OpeConfig)
                                    : null) ?? new LabelPrinterConfig();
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
