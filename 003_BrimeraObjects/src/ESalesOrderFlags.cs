/*
 * Order flags combined bitwise: fourteen distinct bits from 1 to 8192, so a value of 3 means
 * IsStockProcessed and IsCustomerAccountProcessed are both set; a mask test against None always
 * holds, so None is checked by equality.
 */
using System;

namespace Brimera.Objects
{
    /// <summary>
    /// Indicateurs d'une commande (SalesOrder.xFlags). IsPmsOK porte le bit Pms.
    /// </summary>
    [Flags]
    public enum ESalesOrderFlags
    {
        None = 0,
        IsStockProcessed = 1 << 0,
        IsCustomerAccountProcessed = 1 << 1,
        IsFidProcessed = 1 << 2,
        Pms = 1 << 3,
        IsPmsOK = Pms,
        CheckPurge = 1 << 4,
        CarreFid = 1 << 5,
        CarreCentralizer = 1 << 6,
        ContainsGiftCard = 1 << 7,
        ContainsProductVouchers = 1 << 8,
        ContainsPrintLabels = 1 << 9,
        ContainsCustomerOptions = 1 << 10,
        CustomerOptionsGenerated = 1 << 11,
        ContainsWebPayment = 1 << 12,
        IsWebReceiptSent = 1 << 13
    }
}
