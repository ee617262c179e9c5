/*
 * Exposes a backup entry's two JSON strings as typed objects: TechConfig holds a StoragePeripheric
 * and OpeConfig holds RecurrenceOptions. Each getter parses its string once, on first access, and
 * caches the result. It falls back to a default object when the string is empty or parses to null.
 * Synchronize writes both cached objects back as JSON, so edits made to them reach the stored
 * state only after it runs.
 */
using System;

using Brimera.Objects;

using Newtonsoft.Json;

using Brimera.Common;
using Newtonsoft.Json.Bson;

namespace Brimera.Objects
{
    public class BackupSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        private StoragePeripheric _Peripheric;
        private RecurrenceOptions _Options;

        public BackupSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
            : base(systemConfigurationState)
        {
        }

        #region implemented abstract members of BaseApplicationObjectDto

        public override void Synchronize()
        {
            // Reading Peripheric and Options here loads them if needed, so with empty strings this
            // writes the JSON of freshly constructed defaults.
            SystemConfigurationState.TechConfig = Peripheric.ToString();
            SystemConfigurationState.OpeConfig = Options.ToString();
        }

        #endregion

        #region Objects

        public StoragePeripheric Peripheric
        {
            get 
            {
                if (_Peripheric == null)
                {
                    // Malformed JSON is not caught here: the exception from the deserializer
                    // reaches the caller and nothing is cached.
                    StoragePeripheric peripheric = !string.IsNullOrEmpty(SystemConfigurationState.TechConfig) ? StoragePeripheric.Deserialize(SystemConfigurationState.TechConfig) : null;
                    if (peripheric == null)
                        peripheric = new StoragePeripheric();

                    _Peripheric = peripheric;
                }
                return _Peripheric;
            }
        }

        public RecurrenceOptions Options
        {
            get
            {
                if (_Options == null)
                {
                    RecurrenceOptions options = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? RecurrenceOptions.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    if (options == null)
                        options = new RecurrenceOptions();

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
                    return string.Format("CHEMIN DE SAUVEGARDE : {0}", Peripheric.LocalPath);
                }
                else
                    return null;
            }
        }

        #endregion
    }
}
