/*
 * Wraps a PaymentTypeOptions object around the OpeConfig text of a shared configuration state
 * record. The property deserializes that text once on first read and falls back to a new instance.
 * Synchronize clears TechConfig and writes the object's ToString text back into OpeConfig.
 */
using Newtonsoft.Json;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    public class PaymentTypeOptionsConfigurationStateManager : SystemConfigurationStateManager
    {
        PaymentTypeOptions _PaymentTypeOptions;

        public PaymentTypeOptionsConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }

        public override void Synchronize()
        {
            SystemConfigurationState.TechConfig = null;
            SystemConfigurationState.OpeConfig = PaymentTypeOptions.ToString();
        }

        public PaymentTypeOptions PaymentTypeOptions
        {
            get
            {
                // The object is read once. Changes to OpeConfig after the first access are not
                // picked up.
                if (_PaymentTypeOptions == null) _PaymentTypeOptions = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? PaymentTypeOptions.Deserialize(SystemConfigurationState.OpeConfig) : null;
                if (_PaymentTypeOptions == null) _PaymentTypeOptions = new PaymentTypeOptions();
                return _PaymentTypeOptions;
            }
        }

        public override string Info
        {
            get
            {
                return null;
            }
        }
    }
}
