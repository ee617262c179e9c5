using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// One shared printer, reached by its IP address.
    /// </summary>
    [DataContract]
    public class SharedPrinterItem : BaseObject
    {
        /// <summary>
        /// "No printer" entry offered in the choices and returned by failed lookups.
        /// </summary>
        public static readonly SharedPrinterItem PrinterNull = new SharedPrinterItem { Id = string.Empty, Name = "Aucune" };

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Ip { get; set; }

        public string DisplayName
        {
            get { return string.IsNullOrEmpty(Ip) ? Name : string.Format("{0} ({1})", Name, Ip); }
        }
    }
}
