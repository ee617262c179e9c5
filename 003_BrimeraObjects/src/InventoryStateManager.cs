/*
 * Wraps InventoryData stored in the OpeConfig text of a SystemConfigurationState. The data is
 * parsed lazily on first access and written back as JSON by Synchronize after edits.
 */
using System;

namespace Brimera.Objects
{
	public class InventoryStateManager : SystemConfigurationStateManager
	{
		private InventoryData _Data;

		public InventoryStateManager(SystemConfigurationState systemConfigurationState)
			: base (systemConfigurationState)
		{
		}

		public override void Synchronize()
		{
			this.SystemConfigurationState.OpeConfig = Data.ToString();
		}

		public InventoryData Data
		{
			get
			{
				// Cached after the first read; empty text or a null parse result falls back to a
				// new InventoryData, which starts with an empty date array.
				if (_Data == null)
				{
					_Data = (!String.IsNullOrEmpty(SystemConfigurationState.OpeConfig)) ? InventoryData.Deserialize(SystemConfigurationState.OpeConfig) : null;
					if (_Data == null) _Data = new InventoryData();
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
