using System;

namespace Brimera.Objects
{
    /// <summary>
    /// Imprimantes de destination, combinables. Les noms de l'application (emplacements de la salle)
    /// reprennent les bits des imprimantes qu'ils désignent ; InnerPrinter est l'imprimante du terminal.
    /// </summary>
    [Flags]
    public enum EPrintLocation
    {
        None = 0,
        PosPrinter = 1 << 0,
        KitchenPrinter1 = 1 << 1,
        KitchenPrinter2 = 1 << 2,
        KitchenPrinter3 = 1 << 3,
        KitchenPrinter4 = 1 << 4,
        BarPrinter1 = 1 << 5,
        BarPrinter2 = 1 << 6,
        BarPrinter3 = 1 << 7,
        BarPrinter4 = 1 << 8,
        PrepaPrinter1 = 1 << 9,
        PrepaPrinter2 = 1 << 10,
        PrepaPrinter3 = 1 << 11,
        PrepaPrinter4 = 1 << 12,
        All = PosPrinter | KitchenPrinter1 | KitchenPrinter2 | KitchenPrinter3 | KitchenPrinter4 | BarPrinter1 | BarPrinter2 | BarPrinter3 | BarPrinter4 | PrepaPrinter1 | PrepaPrinter2 | PrepaPrinter3 | PrepaPrinter4,
        Settop = BarPrinter1,
        SalonCenter = BarPrinter2,
        SalonPatio = BarPrinter3,
        SalonPatio2 = BarPrinter4,
        KitchenLocation = KitchenPrinter1,
        KitchenRotisserie = KitchenPrinter2,
        KitchenPatio = KitchenPrinter3,
        KitchenTakeout = KitchenPrinter4,
        AllLocations = All,
        InnerPrinter = 1 << 13
    }
}
