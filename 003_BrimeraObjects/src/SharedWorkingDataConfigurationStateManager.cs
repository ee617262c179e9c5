/*
 * Wraps SharedWorkingData stored in the OpeConfig text of a SystemConfigurationState. The data is
 * parsed lazily on first access, and Synchronize writes the cached object back as JSON.
 */
using System;

namespace Brimera.Objects
{
	public class SharedWorkingDataConfigurationStateManager : SystemConfigurationStateManager
	{
		private SharedWorkingData _Data;

		public SharedWorkingDataConfigurationStateManager(SystemConfigurationState systemConfigurationState)
			: base (systemConfigurationState)
		{
		}

		public override void Synchronize()
		{
			this.SystemConfigurationState.OpeConfig = Data.ToString();
		}

		public SharedWorkingData Data
		{
			get
			{
				// Cached after the first read; empty text or a null parse result falls back to a
				// new SharedWorkingData whose arrays are null.
				if (_Data == null)
				{
					_Data = (!String.IsNullOrEmpty(SystemConfigurationState.OpeConfig)) ? SharedWorkingData.Deserialize(SystemConfigurationState.OpeConfig) : null;
					if (_Data == null) _Data = new SharedWorkingData();
				}
				return _Data;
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
