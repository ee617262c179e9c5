/*
 * Module options as flags, one bit each, so a set of enabled options fits in one int and is tested
 * with a bitwise AND.
 */
using System;

namespace Brimera.ApplicationObjects
{
    /// <summary>
    /// Options (modules) du système, combinables par OU binaire (cf. TouchApplication.DemoSystemOptions).
    /// </summary>
    [Flags]
    public enum ESystemOption
    {
        /// <summary>
        /// Null means no option is set; combining works by adding the bits, e.g. ClientServer | Map
        /// = 1 + 64 = 65.
        /// </summary>
        Null = 0,
        ClientServer = 1 << 0,
        KitchenPrinter = 1 << 1,
        StockManagement = 1 << 2,
        BackOffice = 1 << 3,
        CashCounter = 1 << 4,
        Log = 1 << 5,
        Map = 1 << 6,
        BarCodeReader = 1 << 7,
        VoucherSystem = 1 << 8,
        CustomerAccountSystem = 1 << 9,
        BarDistribution = 1 << 10,
        Tpe = 1 << 11,
        SpecialOffersSystem = 1 << 12,
        Kiosk = 1 << 13,
        Giftcard = 1 << 14,
        Cloud = 1 << 15,
        CashBook = 1 << 16,
        CashAutomate = 1 << 17,
        /// <summary>
        /// Balance is bit 18 (262144), the highest bit used; a new option needs a bit no other
        /// member takes.
        /// </summary>
        Balance = 1 << 18
    }
}
