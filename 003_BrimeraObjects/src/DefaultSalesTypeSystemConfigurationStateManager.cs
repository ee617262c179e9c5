/*
 * Stores a default sales type name as the plain text of OpeConfig, with no JSON object in between,
 * so reads and writes go straight to the state.
 */
using System;

using Brimera.Objects;

using Newtonsoft.Json;

using Brimera.Common;
using Newtonsoft.Json.Bson;

namespace Brimera.Objects
{
    public class DefaultSalesTypeSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        public DefaultSalesTypeSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        #region implemented abstract members of BaseApplicationObjectDto

        /// <summary>
        /// Nothing to flush here, because the DefaultSalesTypeName setter already writes into
        /// OpeConfig.
        /// </summary>
        public override void Synchronize()
        {
        }

        #endregion

        #region Information

        public override String Info
        {
            get 
            {
                return SystemConfigurationState.OpeConfig;
            }
        }

        #endregion

        #region Objects
        public String DefaultSalesTypeName
        {
            get
            {
                return SystemConfigurationState.OpeConfig;
            }
            set
            {
                // Assigning the same string does nothing and raises no notification. A change
                // notifies only DefaultSalesTypeName, not Info, although both read OpeConfig.
                if (SystemConfigurationState.OpeConfig == value)
                    return;

                SystemConfigurationState.OpeConfig = value;
                NotifyPropertyChanged("DefaultSalesTypeName");
            }
        }
        #endregion
    }
}
