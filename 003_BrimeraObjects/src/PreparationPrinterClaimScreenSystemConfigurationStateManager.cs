/*
 * Caches peripheral and option objects for one system configuration state, building each on first
 * read from TechConfig or OpeConfig, or from defaults. Synchronize writes both back through
 * ToString. CancelChanges drops the caches, so unsynchronized edits are lost and the stored text
 * is parsed again.
 */
namespace Brimera.Objects
{
	public class PreparationPrinterClaimScreenSystemConfigurationStateManager : SystemConfigurationStateManager
	{
		public PreparationPrinterClaimScreenSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
			: base(systemConfigurationState)
		{
		}

		public override void Synchronize()
		{
			// Reading the properties here builds defaults if nothing is cached, so both strings
			// are written even when untouched.
			SystemConfigurationState.TechConfig = Peripheric.ToString();
			SystemConfigurationState.OpeConfig = Options.ToString();
		}

		public void CancelChanges()
		{
			_Peripheric = null;
			_Options = null;
		}

		#region Forecourt feature
		PosComPeripheric _Peripheric;
		public PosComPeripheric Peripheric
		{
			get
			{
				if (_Peripheric == null)
				{
					var p = !string.IsNullOrEmpty(SystemConfigurationState.TechConfig) ? PosComPeripheric.Deserialize(SystemConfigurationState.TechConfig) : null;
					if (p == null)
					{
						// The fallback peripheral takes the name of the configuration item looked
						// up by the state's item code, and is flagged as TCP/IP.
						p = new PosComPeripheric { Name = SystemConfigurationItem.GetByCode(SystemConfigurationState.SystemConfigurationItemCode).Name };
						p.IsTcpIpPeripheric = true;
					}
					_Peripheric = p;
				}
				return _Peripheric;
			}
		}

		PreparationPrinterClaimScreenOptions _Options;
		public PreparationPrinterClaimScreenOptions Options
		{
			get
			{
				if (_Options == null)
				{
					var p = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? PreparationPrinterClaimScreenOptions.Deserialize(SystemConfigurationState.OpeConfig) : null;
					if (p == null)
						p = new PreparationPrinterClaimScreenOptions();
					_Options = p;
				}
				return _Options;
			}
		}

		public override string Info { get { return null; } }
		#endregion
	}
}
