/*
 * Keeps the peripheral and the options of a preparation printer or order screen as objects built
 * lazily from the TechConfig and OpeConfig strings of a SystemConfigurationState. Edits go to
 * these cached objects. Synchronize writes their ToString output back to the state, and
 * CancelChanges drops the cache so the next read rebuilds from the stored strings.
 */
using System;

namespace Brimera.Objects
{
    public class PreparationPrinterOrderScreenSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        /// <summary>
        /// Null means not yet loaded or dropped by CancelChanges.
        /// </summary>
        private PosComPeripheric _Peripheric;
        private PreparationPrinterOrderScreenOptions _Options;

        public PreparationPrinterOrderScreenSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        /// <summary>
        /// Reading both properties here forces them to be built, so a state with empty strings gets
        /// default configurations written back.
        /// </summary>
        public override void Synchronize()
        {
            SystemConfigurationState.TechConfig = Peripheric.ToString();
            SystemConfigurationState.OpeConfig = Options.ToString();
        }

        public void CancelChanges()
        {
            _Peripheric = null;
            _Options = null;
        }
        public PosComPeripheric Peripheric
        {
            get
            {
                if (_Peripheric == null)
                {
                    // An empty TechConfig, or one that deserializes to null, gives a new TCP/IP
                    // peripheral named after the item found by SystemConfigurationItemCode.
                    PosComPeripheric peripheric = !String.IsNullOrEmpty(SystemConfigurationState.TechConfig)
                    ? PosComPeripheric.Deserialize(SystemConfigurationState.TechConfig) : null;
                    if (peripheric == null)
                    {
                        peripheric = new PosComPeripheric();
                        peripheric.Name = SystemConfigurationItem.GetByCode(SystemConfigurationState.SystemConfigurationItemCode).Name;
                        peripheric.IsTcpIpPeripheric = true;
                    }
                    _Peripheric = peripheric;
                }
                return _Peripheric;
            }
        }
        public PreparationPrinterOrderScreenOptions Options
        {
            get
            {
                if (_Options == null)
                {
                    PreparationPrinterOrderScreenOptions options = !String.IsNullOrEmpty(SystemConfigurationState.OpeConfig)
                        ? PreparationPrinterOrderScreenOptions.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    // Deserialize already returns defaults for empty text; this check also covers
                    // a null result from deserializing.
                    if (options == null)
                        options = new PreparationPrinterOrderScreenOptions();
                    _Options = options;
                }
                return _Options;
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
