/*
 * Gives typed access to a BusinessEntityData object stored as JSON in the entry's OpeConfig,
 * loading it once on first read and serializing it back on Synchronize.
 */
using System;

using Brimera.Objects;

using Newtonsoft.Json;

using Brimera.Common;
using Newtonsoft.Json.Bson;

namespace Brimera.Objects
{
    public class BusinessEntityDataSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private BusinessEntityData _Data;

        public BusinessEntityDataSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        #region implemented abstract members of BaseApplicationObjectDto

        public override void Synchronize()
        {
            // Replaces OpeConfig wholesale with the cached object's JSON, so any change written to
            // OpeConfig after the first Data read is overwritten.
            SystemConfigurationState.OpeConfig = Data.ToString();
        }

        #endregion

        #region Objects

        public BusinessEntityData Data
        {
            get 
            {
                if (_Data == null)
                {
                    BusinessEntityData data = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? BusinessEntityData.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    if (data == null)
                        data = new BusinessEntityData();

                    _Data = data;
                }
                return _Data;
            }
        }
        #endregion

        #region Information

        public override String Info
        {
            // Returns the stored string as is, so it lags behind Data until Synchronize runs.
            get { return SystemConfigurationState.OpeConfig; }
        }

        #endregion
    }
}
