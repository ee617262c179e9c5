using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    /// <summary>
    /// Printers of the site that any terminal can print on (through the server).
    /// </summary>
    [DataContract]
    public class SharedPrinters : BaseObject
    {
        public static SharedPrinters Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<SharedPrinters>(dataInJson);
            return new SharedPrinters();
        }

        public static string Serialize(SharedPrinters data)
        {
            return JsonConvert.SerializeObject(data);
        }

        public override string ToString()
        {
            return Serialize(this);
        }

        [DataMember]
        public List<SharedPrinterItem> Printers { get; set; } = new List<SharedPrinterItem>();

        /// <summary>
        /// Every configured printer, in list order (PrinterNull is not part of it).
        /// </summary>
        public IEnumerable<SharedPrinterItem> AllPrinters
        {
            get { return Printers ?? new List<SharedPrinterItem>(); }
        }

        /// <summary>
        /// Exact id match; unknown or null ids return PrinterNull, never null.
        /// </summary>
        public SharedPrinterItem GetById(string id)
        {
            return AllPrinters.FirstOrDefault(it => it.Id == id) ?? SharedPrinterItem.PrinterNull;
        }
    }
}
