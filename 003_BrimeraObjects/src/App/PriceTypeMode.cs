namespace Brimera.Objects
{
    /// <summary>
    /// Price types of a line or a keyboard (int PriceType), exposed as shared static instances.
    /// 0 is the standard price (StandardUnitSellPrice); COMPO is the price inside a set or a
    /// composition (SetUnitSellPrice); SUPPL is the price of a product added as a supplement.
    /// </summary>
    public class PriceTypeMode
    {
        public static readonly PriceTypeMode SUPPL = new PriceTypeMode { Id = 1, Name = "SUPPL" };
        public static readonly PriceTypeMode COMPO = new PriceTypeMode { Id = 2, Name = "COMPO" };

        public int Id { get; private set; }

        public string Name { get; private set; }
    }
}
