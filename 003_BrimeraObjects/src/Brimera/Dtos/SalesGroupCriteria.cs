/*
 * String keys naming the criteria that sales can be grouped by, from product fields to area, user,
 * channel, machine and sales type. As const values they are compiled into callers, so changing one
 * means rebuilding those callers.
 */
using System;

namespace Brimera.Dtos
{
#nullable enable

    public static class SalesGroupCriteria
    {
        public const String CRITERIA_PRODUCT_NAME = "productName";
        public const String CRITERIA_PRODUCT_CATEGORY = "productCategory";
        public const String CRITERIA_PRODUCT_SUB_CATEGORY = "productSubCategory";
        public const String CRITERIA_PRODUCT_FAMILY = "productFamily";
        public const String CRITERIA_AREA = "area";
        public const String CRITERIA_USER = "user";
        public const String CRITERIA_CHANNEL = "channel";
        public const String CRITERIA_MACHINE = "machine";
        public const String CRITERIA_SALESTYPE_NAME = "salesType";
    }
#nullable restore
}
