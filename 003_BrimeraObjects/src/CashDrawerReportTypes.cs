namespace Brimera.Objects
{
    /// <summary>
    /// Values for CashDrawerReport.CashDrawerReportType.
    /// </summary>
    public class CashDrawerReportTypes
    {
        /// <summary>
        /// Null marks the business entity type, so a report whose type was never set counts as this
        /// type.
        /// </summary>
        public const string BusinessEntity = null;
        public const string PosMachine = "POS-MACHINE";
        public const string Usr = "USR"; 
    }
}
