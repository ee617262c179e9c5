/*
 * Handles an entry whose port settings are PosComPeripheric JSON in TechConfig and whose options
 * are DallasSystemOptions JSON in OpeConfig. Both objects are parsed on first access, cached,
 * defaulted when empty or null, and written back by Synchronize. Info reports the mode or the
 * port. Unlike most managers here, it returns text instead of null when the entry is inactive.
 */
using System;

using Brimera.Objects;

using Newtonsoft.Json;

using Brimera.Common;
using Newtonsoft.Json.Bson;

namespace Brimera.Objects
{
    public class DallasSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private PosComPeripheric _Peripheric;
        private DallasSystemOptions _Options;

        public DallasSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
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
                        peripheric = new PosComPeripheric();

                    _Peripheric = peripheric;
                }
                return _Peripheric;
            }
        }

        public DallasSystemOptions Options
        {
            get
            {
                if (_Options == null)
                {
                    // Info reads Options before Peripheric, so a keyboard-mode entry never loads
                    // the peripheric through Info.
                    DallasSystemOptions options = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? DallasSystemOptions.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    if (options == null)
                        options = new DallasSystemOptions();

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
                    // Keyboard mode wins over any port setting: with IsKeyboardMode true, the port
                    // name is not consulted at all.
                    if (Options.IsKeyboardMode)
                    {
                        // String.Format with no arguments returns the literal unchanged.
                        return String.Format("MODE CLAVIER");
                    }
                    else
                    {
                        // A port name made only of spaces counts as unset, so "   " yields the
                        // not-configured text while "COM3" yields "SUR PORT COM: COM3".
                        if (!String.IsNullOrWhiteSpace(Peripheric.PortName))
                            return String.Format("SUR PORT COM: {0}", Peripheric.PortName);
                        else
                            return String.Format("NON PARAMETRE");
                    }
                }
                else
                    return String.Format("NON ACTIF");
            }
        }

        #endregion
    }
}
