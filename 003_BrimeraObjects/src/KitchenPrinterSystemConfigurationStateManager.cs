/*
 * Manages one kitchen printer entry: TechConfig holds its PosComPeripheric connection settings and
 * OpeConfig its PrintToPreparationOptions. Both are parsed on first access, cached and written
 * back by Synchronize. The entry's item code doubles as an EPrintLocation name. The same code is
 * used to look up the configuration item whose name serves as the default printer name and as
 * Code. Info turns the peripheric flags into a status line for active entries.
 */
using System;

using Brimera.Objects;

using Newtonsoft.Json;

using Brimera.Common;
using Newtonsoft.Json.Bson;

namespace Brimera.Objects
{
    public class KitchenPrinterSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private PosComPeripheric _Peripheric;
        private PrintToPreparationOptions _Options;

        public KitchenPrinterSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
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
                        // Only a peripheric created here gets the item name; one loaded from JSON
                        // may still have an empty Name, which the Name property below covers.
                        peripheric.Name = SystemConfigurationItem.GetByCode(SystemConfigurationState.SystemConfigurationItemCode).Name;
                    }

                    _Peripheric = peripheric;
                }
                return _Peripheric;
            }
        }

        public EPrintLocation PrintLocation
        {
            get
            {
                EPrintLocation PrintLocation = EPrintLocation.None;
                // Enum.TryParse here is case-sensitive and also accepts numeric text, so a code
                // like "3" parses even if 3 is not a defined member. Any other unparsable code
                // maps to EPrintLocation.None.
                if (Enum.TryParse<EPrintLocation>(SystemConfigurationState.SystemConfigurationItemCode, out PrintLocation))
                {
                    return PrintLocation;
                }
                else
                    return EPrintLocation.None;
            }
        }

        public PrintToPreparationOptions Options
        {
            get 
            {
                if (_Options == null)
                {
                    PrintToPreparationOptions options = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? PrintToPreparationOptions.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    if (options == null)
                        options = new PrintToPreparationOptions();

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
                    // Checks run in order, so a peripheric marked IsPrintedByServer reports server
                    // printing even if it is also set up as USB or TCP/IP.
                    if (Peripheric.IsPrintedByServer)
                        return string.Format("IMPRESSION SERVEUR");
                    else if (Peripheric.IsUSBPrinter)
                        return string.Format("ACTIVE USB : {0}", Peripheric.USBPrinterName);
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



        #endregion

        #region Extensions

        public String Name
        {
            get
            {
                return String.IsNullOrEmpty(Peripheric.Name) ? SystemConfigurationItem.GetByCode(SystemConfigurationState.SystemConfigurationItemCode).Name : Peripheric.Name;
            }
        }

        public String Code
        {
            get
            {
                // Returns the configuration item's Name, as looked up by the entry's item code.
                return SystemConfigurationItem.GetByCode(SystemConfigurationState.SystemConfigurationItemCode).Name;
            }
        }

        public String FullName
        {
            get
            {
                // With Peripheric.Name empty the result is just Code; otherwise it is "Code -
                // Name". A peripheric created by the fallback above carries the item name, so it
                // gives that same name twice, joined by " - ".
                return String.IsNullOrEmpty(Peripheric.Name) ? Code : String.Format("{0} - {1}", Code, Name);
            }
        }
        #endregion


    }
}
