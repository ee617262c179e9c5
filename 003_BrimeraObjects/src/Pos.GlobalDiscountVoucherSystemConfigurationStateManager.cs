using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    /// <summary>
    /// Binds a peripheral to TechConfig and the discount voucher options to OpeConfig of one
    /// SystemConfigurationState.
    /// </summary>
    public class GlobalDiscountVoucherSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private PosComPeripheric _Peripheric;
        private GlobalDiscountVoucherOptions _Options;

        /// <summary>
        /// Gestion de l'état de configuration des bons de remise globale
        /// </summary>
        /// <param name="systemConfigurationState">Voir la doc de SystemConfigurationState</param>
        public GlobalDiscountVoucherSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        /// <summary>
        /// Ecriture des objets en cache durs avant enregistrement dans la systemConfigurationState
        /// </summary>
        public override void Synchronize()
        {
            // Both getters create defaults if needed, so a save always writes both parts even when
            // the record started empty.
            this.SystemConfigurationState.TechConfig = this.Peripheric.ToString();
            this.SystemConfigurationState.OpeConfig = this.Options.ToString();
        }

        /// <summary>
        /// Valeur du cache et si vide récupère en desérialisation
        /// </summary>
        public PosComPeripheric Peripheric
        {
            get
            {
                if (this._Peripheric == null)
                {
                    // Empty TechConfig skips deserialization; null from either path is replaced by
                    // a new default peripheral, and the result is cached for later reads.
                    PosComPeripheric peripheric = !string.IsNullOrEmpty(base.SystemConfigurationState.TechConfig) ? PosComPeripheric.Deserialize(base.SystemConfigurationState.TechConfig) : null;
                    this._Peripheric = peripheric ?? new PosComPeripheric();
                }
                return this._Peripheric;
            }
        }

        /// <summary>
        /// Valeur du cache et si vide récupère en desérialisation
        /// </summary>
        public GlobalDiscountVoucherOptions Options
        {
            get
            {
                if (this._Options == null)
                {
                    GlobalDiscountVoucherOptions options = !string.IsNullOrEmpty(base.SystemConfigurationState.OpeConfig) ? GlobalDiscountVoucherOptions.Deserialize(base.SystemConfigurationState.OpeConfig) : null;
                    this._Options = options ?? new GlobalDiscountVoucherOptions();
                }
                return this._Options;
            }
        }

        /// <summary>
        /// Information affiché en haut de l'écran de paramétrage quand l'état est activé
        /// </summary>
        public override string Info
        {
            get
            {
                // The "ACTIVE" header text is shown only while the state is active; otherwise
                // there is no header.
                if (this.IsActive)
                    return string.Format("ACTIVE");
                return null;
            }
        }
    }
}
