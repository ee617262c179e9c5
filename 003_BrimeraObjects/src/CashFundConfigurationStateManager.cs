/*
 * Stores cash fund settings as JSON in the state's OpeConfig. A CashFundData is loaded once on
 * first access and written back in Synchronize, which also clears TechConfig.
 */
using Brimera.ApplicationObjects;
using Brimera.Common;

namespace Brimera.Objects
{
    public class CashFundConfigurationStateManager : SystemConfigurationStateManager
    {

        public CashFundConfigurationStateManager(SystemConfigurationState systemConfigurationState) :
            base(systemConfigurationState)
        {

        }

        public override void Synchronize()
        {
            // This manager does not use TechConfig, so each synchronization nulls it.
            this.SystemConfigurationState.TechConfig = null;
            this.SystemConfigurationState.OpeConfig = CashFundData.ToString();
        }

        private CashFundData _CashFundData;
        public CashFundData CashFundData
        {
            get
            {
                if (_CashFundData == null)
                {
                    var tmp = !string.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig) ? CashFundData.Deserialize(this.SystemConfigurationState.OpeConfig) : null;

                    if (tmp == null)
                        tmp = new CashFundData();

                    _CashFundData = tmp;
                }

                return _CashFundData;
            }
        }

        public override string Info
        {
            get
            {
                if (IsActive)
                {
                    // {0:c} formats ESPValue with the current culture's currency pattern. The
                    // property returns null when the state is inactive.
                    return string.Format("FOND DE CAISSE : {0:c}", CashFundData.ESPValue);
                }
                else
                    return null;
            }
        }
    }
}
