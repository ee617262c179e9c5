namespace Brimera.Objects
{
    /// <summary>
    /// Type de clavier de pages produits. Main est le clavier standard ; les types propres à
    /// l'application (accompagnements, menus…) suivent les 20 claviers alternatifs.
    /// </summary>
    public enum EProductPageType
    {
        Standard = 0,
        Main = Standard,
        Alternate1 = 1,
        Alternate2 = 2,
        Alternate3 = 3,
        Alternate4 = 4,
        Alternate5 = 5,
        Alternate6 = 6,
        Alternate7 = 7,
        Alternate8 = 8,
        Alternate9 = 9,
        Alternate10 = 10,
        Alternate11 = 11,
        Alternate12 = 12,
        Alternate13 = 13,
        Alternate14 = 14,
        Alternate15 = 15,
        Alternate16 = 16,
        Alternate17 = 17,
        Alternate18 = 18,
        Alternate19 = 19,
        Alternate20 = 20,
        SideDish = 21,
        Set = 22,
        DiscountVoucher = 23,
        WithOrWithout = 24,
        ProductModifier = 25
    }
}
