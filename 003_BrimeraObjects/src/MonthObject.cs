using System;

namespace Brimera.Objects
{
    /// <summary>
    /// Dates de référence des mois : le premier jour du mois à minuit.
    /// </summary>
    public class MonthObject
    {
        public static DateTime GetMonthDateTime(int year, int month)
        {
            return new DateTime(year, month, 1);
        }

        public static DateTime GetThisMonthDateTime()
        {
            DateTime now = DateTime.Now;
            return GetMonthDateTime(now.Year, now.Month);
        }
    }
}
