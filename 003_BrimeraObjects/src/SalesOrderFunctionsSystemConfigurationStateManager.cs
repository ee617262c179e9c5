/*
 * Binds SalesOrderFunctionsOptions to a SystemConfigurationState. The options are parsed lazily
 * from OpeConfig. Synchronize writes them back as JSON and writes the Peripheric string to
 * TechConfig.
 */
using System;

namespace Brimera.Objects
{
	public class SalesOrderFunctionsSystemConfigurationStateManager : SystemConfigurationStateManager
	{
		/// <summary>
		/// Never assigned except to String.Empty by its getter, so the synchronize step always
		/// writes an empty TechConfig.
		/// </summary>
		private String _Peripheric;
		private SalesOrderFunctionsOptions _Options;

		public SalesOrderFunctionsSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
			: base (systemConfigurationState)
		{
		}

		public override void Synchronize()
		{
			this.SystemConfigurationState.TechConfig = Peripheric.ToString();
			this.SystemConfigurationState.OpeConfig = Options.ToString();
		}

		public String Peripheric
		{
			get
			{
				if (_Peripheric == null)
				{
					// Lazily replaced with an empty string so that the ToString call in
					// Synchronize never meets null.
					_Peripheric = String.Empty;
				}
				return _Peripheric;
			}
		}

		public SalesOrderFunctionsOptions Options
		{
			get
			{
				if (_Options == null)
				{
					// Cached after the first read; empty text or a null parse result falls back to
					// default options.
					_Options = (!String.IsNullOrEmpty(SystemConfigurationState.OpeConfig)) ? SalesOrderFunctionsOptions.Deserialize(SystemConfigurationState.OpeConfig) : null;
					if (_Options == null) _Options = new SalesOrderFunctionsOptions();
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
