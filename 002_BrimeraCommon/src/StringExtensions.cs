using System;
using System.Globalization;

namespace Brimera.Common
{
	/// <summary>
	/// Conversions from text (configuration values split from a line) that fall back to a default
	/// instead of throwing.
	/// </summary>
	public static class StringExtensions
	{
		public static int ToInt (this string value, int defaultValue)
		{
			int result;
			return int.TryParse (value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		/// <summary>
		/// "true"/"false" in any case, or a number (non-zero is true); anything else is false.
		/// </summary>
		public static bool ToBool (this string value)
		{
			bool result;
			if (bool.TryParse (value, out result)) return result;
			int number;
			if (int.TryParse (value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) return number != 0;
			return false;
		}

		public static decimal ToDecimal (this string value, IFormatProvider provider, decimal defaultValue)
		{
			decimal result;
			return decimal.TryParse (value, NumberStyles.Number, provider, out result) ? result : defaultValue;
		}
	}
}
