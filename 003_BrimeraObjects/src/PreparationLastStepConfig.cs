/*
 * Defines a settings object that declares no properties of its own, plus a manager that loads it
 * from and stores it in a SystemConfigurationState through the usual parse, cache, write-back and
 * cancel steps.
 */
namespace Brimera.Objects
{
    using Newtonsoft.Json;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    [DataContract]
    public class PreparationLastStepConfig : BaseObject
    {
        // Constructors...
        public PreparationLastStepConfig()
        {
        }

        // Methods...
        public static PreparationLastStepConfig Deserialize(string dataInJson)
        {
            // Empty text gives a new instance, and the literal text null returns null.
            if (!String.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<PreparationLastStepConfig>(dataInJson);
            return new PreparationLastStepConfig();
        }
        public static string Serialize(PreparationLastStepConfig data)
        {
            return JsonConvert.SerializeObject(data);
        }

        // Methods...
        public override string ToString()
        {
            // The manager saves this string as OpeConfig.
            return Serialize(this);
        }

}

    public class PreparationLastStepSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        // Fields...
        private PreparationLastStepConfig _Config;

        // Constructors...
        public PreparationLastStepSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }

        // Methods...
        public override void Synchronize()
        {
            // Even with no settings declared here, Synchronize still clears TechConfig and
            // overwrites OpeConfig with the serialized object.
            SystemConfigurationState.TechConfig = null;
            SystemConfigurationState.OpeConfig = Config.ToString();
        }
        public void CancelChanges()
        {
            // Drops the cached instance, so the next Config read parses OpeConfig again.
            _Config = null;
        }

        // Properties...
        public PreparationLastStepConfig Config
        {
            get
            {
                if (_Config == null)
                {
                    var config = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? PreparationLastStepConfig.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    // Keeps Config from returning null when Deserialize yields null.
                    if (config == null)
                        config = new PreparationLastStepConfig();
                    _Config = config;
                }

                return _Config;
            }
        }

        public override string Info
        {
            get
            {
                // No info text is provided.
                return null;
            }
        }

}

}
