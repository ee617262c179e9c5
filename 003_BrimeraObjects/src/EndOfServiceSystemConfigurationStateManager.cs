/*
 * Binds EndOfServiceOptions to a SystemConfigurationState. The options are parsed lazily from
 * OpeConfig. Synchronize writes them back as JSON and clears TechConfig.
 */
using System;

namespace Brimera.Objects
{
	public class EndOfServiceSystemConfigurationStateManager : SystemConfigurationStateManager
	{
		private EndOfServiceOptions _Options;

		public EndOfServiceSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
			: base (systemConfigurationState)
		{
		}

		public override void Synchronize()
		{
			// TechConfig is cleared on every synchronize, so this state keeps data only in
			// OpeConfig.
			SystemConfigurationState.TechConfig = null;
			SystemConfigurationState.OpeConfig = Options.ToString();
		}

		public EndOfServiceOptions Options
		{
			get
			{
				// Loaded once and then cached; null JSON or empty text both produce default
				// options.
				if (_Options == null)
				{
					_Options = (!String.IsNullOrEmpty(SystemConfigurationState.OpeConfig)) ? EndOfServiceOptions.Deserialize(SystemConfigurationState.OpeConfig) : null;
					if (_Options == null) _Options = new EndOfServiceOptions();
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
					return String.Format("ACTIVE");
				}
				return null;
			}
		}
	}
}
