/*
 * Defines the business profiles as a serializable enum whose members have fixed numeric values
 * from 0x00 to 0x09.
 */
using System.Runtime.Serialization;

namespace Brimera.ApplicationObjects
{
	/// <summary>
	/// The contract name drops the E prefix, so serialized data names the type BusinessProfil.
	/// </summary>
	[DataContract(Name = "BusinessProfil")]
	public enum EBusinessProfil
	{
		/// <summary>
		/// With DataContract on the enum, only members marked EnumMember can be serialized.
		/// </summary>
		[EnumMember]
		Bar = 0x00,

		[EnumMember]
		Restaurant = 0x01,

		[EnumMember]
		Boutique = 0x02,

		[EnumMember]
		Facturation = 0x03,

		[EnumMember]
		PreparationScreen = 0x04,

		[EnumMember]
		InteractiveCatalog = 0x05,

		[EnumMember]
		Boulangerie = 0x06,

		[EnumMember]
		RestaurantEncaissement = 0x07,
		[EnumMember]
		MultiCaisses = 0x08,

		/// <summary>
		/// Bar en service rapide (comptoir) : SalesOrder le compare à SystemConfig.BusinessProfil.
		/// </summary>
		[EnumMember]
		BarQuick = 0x09
	}
}
