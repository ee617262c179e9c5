using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    /// <summary>
    /// Connection of one peripheral (printer, drawer, reader…): serial port, TCP/IP address, USB printer or printing done by the server. Stored as JSON in TechConfig.
    /// </summary>
    [DataContract]
    public class PosComPeripheric : BaseObject
    {
        /// <summary>
        /// Empty input gives default settings rather than null.
        /// </summary>
        public static PosComPeripheric Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<PosComPeripheric>(dataInJson);
            return new PosComPeripheric();
        }

        public static string Serialize(PosComPeripheric data)
        {
            return JsonConvert.SerializeObject(data);
        }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Serial port (e.g. "COM1") when the peripheral is neither TCP/IP nor USB.
        /// </summary>
        [DataMember]
        public string PortName { get; set; }

        [DataMember]
        public bool IsTcpIpPeripheric { get; set; }
        [DataMember]
        public string Ip { get; set; }
        [DataMember]
        public int TcpIpPort { get; set; }

        [DataMember]
        public bool IsUSBPrinter { get; set; }
        [DataMember]
        public string USBPrinterName { get; set; }

        /// <summary>
        /// The server prints for this terminal; the connection settings are then not used.
        /// </summary>
        [DataMember]
        public bool IsPrintedByServer { get; set; }

        /// <summary>
        /// ToString is the serialized JSON, which the state manager stores.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
