/*
 * Presents an entry's OpeConfig string as a BusinessConfigurationData object that is parsed on
 * first access, cached, and written back as JSON by Synchronize.
 */
using System;

using Brimera.Objects;

using Newtonsoft.Json;

using Brimera.Common;
using Newtonsoft.Json.Bson;

namespace Brimera.Objects
{
    public class BusinessConfigurationSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private BusinessConfigurationData _Data;

        public BusinessConfigurationSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        #region implemented abstract members of BaseApplicationObjectDto

        public override void Synchronize()
        {
            // Callers must run this after editing Data; otherwise OpeConfig, and therefore Info,
            // keep the old JSON.
            SystemConfigurationState.OpeConfig = Data.ToString();
        }

        #endregion

        #region Objects

        public BusinessConfigurationData Data
        {
            get 
            {
                if (_Data == null)
                {
                    // An empty OpeConfig and a deserializer result of null both end in a new
                    // default instance, so Data never returns null.
                    BusinessConfigurationData data = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? BusinessConfigurationData.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    if (data == null)
                        data = new BusinessConfigurationData();

                    _Data = data;
                }
                return _Data;
            }
        }
        #endregion

        #region Information

        public override String Info
        {
            // Info shows the raw stored JSON, not the cached object.
            get { return SystemConfigurationState.OpeConfig; }
        }

        #endregion
    }
}
