using System;

namespace Brimera.Objects
{
    /// <summary>
    /// Keeps the SharedPrinters list as JSON in OpeConfig, following the same load-once pattern as
    /// the other managers.
    /// </summary>
    public class SharedPrintersSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private SharedPrinters _SharedPrinters;

        public SharedPrintersSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        public override void Synchronize()
        {
            this.SystemConfigurationState.TechConfig = null;
            this.SystemConfigurationState.OpeConfig = this.SharedPrinters.ToString();
        }

        public void CancelChanges()
        {
            _SharedPrinters = null;
        }

        /// <summary>
        /// Empty OpeConfig, or a null result from Deserialize, gives an empty list, never null.
        /// </summary>
        public SharedPrinters SharedPrinters
        {
            get
            {
                if (_SharedPrinters == null)
                {
                    var sp = !String.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig) ? SharedPrinters.Deserialize(this.SystemConfigurationState.OpeConfig) : null;
                    if (sp == null) sp = new SharedPrinters();
                    _SharedPrinters = sp;
                }
                return _SharedPrinters;
            }
        }

        public override string Info
        {
            get { return null; }
        }
    }
}
