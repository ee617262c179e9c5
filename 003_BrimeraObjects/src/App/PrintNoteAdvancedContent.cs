using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    /// <summary>
    /// Content of a "PrintNoteAdvanced" message: print the note of an order on a shared printer.
    /// Moved around as JSON.
    /// </summary>
    [DataContract]
    public class PrintNoteAdvancedContent : BaseObject
    {
        public static PrintNoteAdvancedContent Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<PrintNoteAdvancedContent>(dataInJson);
            return new PrintNoteAdvancedContent();
        }

        public static string Serialize(PrintNoteAdvancedContent data)
        {
            return JsonConvert.SerializeObject(data);
        }

        /// <summary>
        /// The message content is this JSON text.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }

        [DataMember]
        public Guid SalesOrderId { get; set; }

        [DataMember]
        public string ProfilId { get; set; }

        [DataMember]
        public string SharedPrinterId { get; set; }
    }
}
