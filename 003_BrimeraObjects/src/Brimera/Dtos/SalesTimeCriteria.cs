/*
 * String keys for sales time buckets (day, hour, half and quarter), compiled into callers as const
 * values.
 */
using System;

namespace Brimera.Dtos
{
#nullable enable

    public static class SalesTimeCriteria
    {
        public const String CRITERIA_DAY = "day";
        public const String CRITERIA_HOUR = "hour";
        public const String CRITERIA_HALF = "half";
        public const String CRITERIA_QUARTER = "quarter";
    }
#nullable restore
}
