/*
 * Manages a receipt printer entry with PosComPeripheric JSON in TechConfig and PrintReceiptOptions
 * JSON in OpeConfig. Each is deserialized on first access, cached and written back by Synchronize.
 * IsPrintedByServer forwards to the cached peripheric and raises change notifications for IsActive
 * and Info, so views bound to those refresh. Info describes the connection of an active entry.
 */
using System;

using Brimera.Objects;

using Newtonsoft.Json;

using Brimera.Common;
using Newtonsoft.Json.Bson;

namespace Brimera.Objects
{
    public class ReceiptPrinterSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private PosComPeripheric _Peripheric;
        private PrintReceiptOptions _Options;

        public ReceiptPrinterSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        #region implemented abstract members of BaseApplicationObjectDto

        public override void Synchronize()
        {
            SystemConfigurationState.TechConfig = Peripheric.ToString();
            SystemConfigurationState.OpeConfig = Options.ToString();
        }

        #endregion

        #region Objects

        public PosComPeripheric Peripheric
        {
            get 
            {
                if (_Peripheric == null)
                {
                    PosComPeripheric peripheric = !string.IsNullOrEmpty(SystemConfigurationState.TechConfig) ? PosComPeripheric.Deserialize(SystemConfigurationState.TechConfig) : null;
                    if (peripheric == null)
                    {
                        peripheric = new PosComPeripheric();
                        // A stored peripheric without a Name keeps it empty; the Name property
                        // below then supplies a fallback.
                        peripheric.Name = SystemConfigurationItem.GetByCode(SystemConfigurationState.SystemConfigurationItemCode).Name;
                    }

                    _Peripheric = peripheric;
                }
                return _Peripheric;
            }
        }


        public PrintReceiptOptions Options
        {
            get 
            {
                if (_Options == null)
                {
                    // An empty or null-yielding OpeConfig leaves default PrintReceiptOptions
                    // cached.
                    PrintReceiptOptions options = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? PrintReceiptOptions.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    if (options == null)
                        options = new PrintReceiptOptions();

                    _Options = options;
                }
                return _Options;
            }
        }

        #endregion

        #region Information

        public override String Info
        {
            get 
            {
                if (IsActive)
                {
                    // Server printing is checked first, then TCP/IP, and every other peripheric is
                    // reported by its PortName.
                    if (Peripheric.IsPrintedByServer)
                        return string.Format("IMPRESSION SERVEUR");
                    else if (Peripheric.IsTcpIpPeripheric)
                        return string.Format("ACTIVE A L'IP : {0}:{1}", Peripheric.Ip, Peripheric.TcpIpPort);
                    else
                        return string.Format("ACTIVE SUR PORT : {0}", Peripheric.PortName);
                }
                else
                    return null;
            }
        }

        #endregion

        #region Setters

        public Boolean IsPrintedByServer
        {
            get
            {
                return Peripheric.IsPrintedByServer;
            }
            set
            {
                // Setting the current value returns early with no notification. A real change only
                // edits the cached peripheric, so TechConfig keeps the old JSON until Synchronize
                // runs.
                if (Peripheric.IsPrintedByServer == value)
                    return;

                Peripheric.IsPrintedByServer = value;
                NotifyPropertyChanged("IsActive");
                NotifyPropertyChanged("Info");
            }
        }

        #endregion

        #region Extensions

        public String Name
        {
            get
            {
                // The fallback is always the ReceiptPrinter1 item's name, whatever this entry's
                // item code is, whereas the Peripheric fallback above names the peripheric by the
                // entry's own code.
                return String.IsNullOrEmpty(Peripheric.Name) ? SystemConfigurationItem.ReceiptPrinter1.Name : Peripheric.Name;
            }
        }

        #endregion


    }
}
