/*
 * Lists five value kinds, numbered zero to four in declaration order.
 */
namespace Brimera.Common
{
	public enum ETypes {
		Boolean,
		Int,
		Double,
		DateTime,
		String
	}
}
