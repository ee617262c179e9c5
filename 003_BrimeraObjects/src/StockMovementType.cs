/*
 * Names the stock movement types; GetTypes lists AJOUT, RETRAIT and PERTE but leaves out
 * INVENTORY, so the inventory type is never offered by it.
 */
using System.Collections.Generic;
namespace Brimera.Objects
{
	public class StockMovementType
	{
		public const string AJOUT = "AJOUT";
		public const string RETRAIT = "RETRAIT";
		public const string PERTE = "PERTE";
		public const string INVENTORY = "INVENTAIRE";

		public static IEnumerable<string> GetTypes()
		{
			return new string[] { AJOUT, RETRAIT, PERTE };
		}
	}
}
