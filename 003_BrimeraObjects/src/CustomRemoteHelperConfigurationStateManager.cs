/*
 * Keeps a RemoteHelperExecutable description as JSON in TechConfig, deserializing it once on first
 * access and writing it back on Synchronize; OpeConfig is not used.
 */
using System;

using Brimera.Objects;

using Newtonsoft.Json;

using Brimera.Common;
using Newtonsoft.Json.Bson;

namespace Brimera.Objects
{
    public class CustomRemoteHelperConfigurationStateManager : SystemConfigurationStateManager
    {
        private RemoteHelperExecutable _RemoteHelperExecutable;

        public CustomRemoteHelperConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        #region Objects

        public RemoteHelperExecutable ExecutableConfiguration
        {
            get 
            {
                if (_RemoteHelperExecutable == null)
                {
                    // A null or empty TechConfig, or JSON that yields null, leaves a default
                    // RemoteHelperExecutable in the cache.
                    RemoteHelperExecutable executable = !string.IsNullOrEmpty(SystemConfigurationState.TechConfig) ? RemoteHelperExecutable.Deserialize(SystemConfigurationState.TechConfig) : null;
                    if (executable == null)
                        executable = new RemoteHelperExecutable();

                    _RemoteHelperExecutable = executable;
                }
                return _RemoteHelperExecutable;
            }
        }

        #endregion

        #region implemented abstract members of BaseApplicationObjectDto

        public override void Synchronize()
        {
            // Run after editing ExecutableConfiguration; until then TechConfig keeps its previous
            // JSON.
            SystemConfigurationState.TechConfig = ExecutableConfiguration.ToString();
        }

        #endregion

        #region Information

        public override String Info
        {
            // Info delegates to this manager's ToString, which this class does not override, so
            // its text comes from the base class chain.
            get { return ToString(); }
        }

        #endregion
    }
}
