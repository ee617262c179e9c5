/*
 * Keeps function security options inside a system configuration state. Options is parsed lazily
 * from OpeConfig on first read and then cached, and Synchronize writes the cached options back as
 * text into OpeConfig and clears TechConfig.
 */
namespace Brimera.Objects
{
    public class FunctionSecuritySystemConfigurationStateManager : SystemConfigurationStateManager
    {
        FunctionSecurityOptions _Options = null;

        public FunctionSecuritySystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        public override void Synchronize()
        {
            SystemConfigurationState.TechConfig = null;
            SystemConfigurationState.OpeConfig = Options.ToString();
        }

        public FunctionSecurityOptions Options
        {
            get
            {
                if (_Options == null)
                {
                    // A null or empty OpeConfig, or a null Deserialize result, yields fresh
                    // options. Once cached, later OpeConfig changes are not re-read.
                    FunctionSecurityOptions oFunctionSecurityOptions = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? FunctionSecurityOptions.Deserialize(SystemConfigurationState.OpeConfig) : null;

                    if (oFunctionSecurityOptions == null)
                        oFunctionSecurityOptions = new FunctionSecurityOptions();

                    _Options = oFunctionSecurityOptions;
                }

                return _Options;
            }
        }

        public override string Info
        {
            get
            {
                if (IsActive)
                {
                    return string.Format("ACTIVE");
                }

                // An inactive manager reports null, not an empty string.
                return default(string);
            }
        }
    }
}
