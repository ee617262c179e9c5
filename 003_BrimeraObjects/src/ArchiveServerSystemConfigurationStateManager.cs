/*
 * Binds an ArchiveServerOptions instance to the OpeConfig text of a SystemConfigurationState.
 * Options is parsed lazily on first access. Synchronize writes the cached object back as JSON, so
 * edits made through Options persist only after Synchronize runs.
 */
using System;

namespace Brimera.Objects
{
	public class ArchiveServerSystemConfigurationStateManager : SystemConfigurationStateManager
	{
		private ArchiveServerOptions _Options;

		public ArchiveServerSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
			: base(systemConfigurationState)
		{
		}

		public override void Synchronize()
		{
			this.SystemConfigurationState.OpeConfig = Options.ToString();
		}

		public ArchiveServerOptions Options
		{
			get
			{
				// Parsed only once; later changes to OpeConfig made elsewhere are not re-read.
				// Both empty text and JSON that parses to null fall back to defaults.
				if (_Options == null)
				{
					_Options = (!String.IsNullOrEmpty(SystemConfigurationState.OpeConfig)) ? ArchiveServerOptions.Deserialize(SystemConfigurationState.OpeConfig) : null;
					if (_Options == null) _Options = new ArchiveServerOptions();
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
