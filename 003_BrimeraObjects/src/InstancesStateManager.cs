/*
 * Wraps InstancesData stored in the OpeConfig text of a SystemConfigurationState. The data is
 * parsed lazily on first access and written back as JSON by Synchronize.
 */
using System;

namespace Brimera.Objects
{
	public class InstancesStateManager : SystemConfigurationStateManager
	{
		private InstancesData _Data;

		public InstancesStateManager(SystemConfigurationState systemConfigurationState)
			: base (systemConfigurationState)
		{
		}

		public override void Synchronize()
		{
			this.SystemConfigurationState.OpeConfig = Data.ToString();
		}

		public InstancesData Data
		{
			get
			{
				// Cached after the first read; empty text or a null parse result falls back to a
				// new InstancesData.
				if (_Data == null)
				{
					_Data = (!String.IsNullOrEmpty(SystemConfigurationState.OpeConfig)) ? InstancesData.Deserialize(SystemConfigurationState.OpeConfig) : null;
					if (_Data == null) _Data = new InstancesData();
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
