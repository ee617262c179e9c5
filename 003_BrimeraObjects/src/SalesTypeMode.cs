/*
 * Maps a sales type code and a numeric mode id to one of seven shared SalesTypeMode presets. Each
 * preset names a main sales type and up to two alternates. GetById checks the code first ("SP",
 * "TER" or anything else) and then the id. Ids repeat across presets: SP, TER and DIR all have Id
 * 0.
 */
namespace Brimera.Objects
{
    public class SalesTypeMode
    {
        public static SalesTypeMode DIR = new SalesTypeMode() { Id = 0, Name = "VENTE DIRECTE", AltSalesTypeName = "", MainSalesTypeName = "" };
        public static SalesTypeMode SPEMP = new SalesTypeMode() { Id = 1, Name = "VENTE SP/EMP", MainSalesTypeName = "SP", AltSalesTypeName = "EMP" };
        public static SalesTypeMode SPLIVEMP = new SalesTypeMode() { Id = 2, Name = "VENTE SP/LIV/EMP", MainSalesTypeName = "SP", AltSalesTypeName = "LIV", AltSalesTypeName2 = "EMP" };

        public static SalesTypeMode SP = new SalesTypeMode() { Id = 0, Name = "VENTE SP", AltSalesTypeName = "", MainSalesTypeName = "SP" };
        public static SalesTypeMode TER = new SalesTypeMode() { Id = 0, Name = "VENTE TER", AltSalesTypeName = "", MainSalesTypeName = "TER" };

        public static SalesTypeMode SPLIM = new SalesTypeMode() { Id = 1, Name = "VENTE SP/LIM", AltSalesTypeName = "LIM", MainSalesTypeName = "SP" };
        public static SalesTypeMode TERLIM = new SalesTypeMode() { Id = 1, Name = "VENTE TER/LIM", AltSalesTypeName = "LIM", MainSalesTypeName = "TER" };

        public static SalesTypeMode GetById(int id, string salesTypeCode)
        {
            // The code comparison is exact. Any code other than "SP" or "TER", including null,
            // goes to the direct-sale branch.
            if(salesTypeCode=="SP")
            {
                // Any id other than 1, such as 2 or -5, gives plain SP.
                if(id==1)
                {
                    return SalesTypeMode.SPLIM;
                }
                else
                {
                    return SalesTypeMode.SP;
                }
            }
            else if (salesTypeCode == "TER")
            {
                // TER follows the same rule as SP: id 1 adds the LIM alternate, and every other id
                // gives plain TER.
                if (id == 1)
                {
                    return SalesTypeMode.TERLIM;
                }
                else
                {
                    return SalesTypeMode.TER;
                }
            }
            else
            {
                // Only this branch checks id 2. It returns SPLIVEMP, which has main SP, alternate
                // LIV and second alternate EMP.
                if (id == 2)
                {
                    return SalesTypeMode.SPLIVEMP;
                }
                else if (id == 1)
                {
                    return SalesTypeMode.SPEMP;
                }
                else
                {
                    return SalesTypeMode.DIR;
                }
            }
        }

        public int Id { get; set; }

        public string MainSalesTypeName { get; set; }

        public string AltSalesTypeName { get; set; }

        /// <summary>
        /// Among the presets, only SPLIVEMP sets this. The others leave it null, while their
        /// AltSalesTypeName is empty or set.
        /// </summary>
        public string AltSalesTypeName2 { get; set; }

        public string Name { get; set; }
    }
}
