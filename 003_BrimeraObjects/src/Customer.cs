using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Client (compte client).
    /// </summary>
    [DataContract]
    public class Customer : BaseObject
    {
        /// <summary>
        /// Canaux de démarchage acceptés, séparés par des virgules (ex. "Sms, Mail") ; null pour
        /// une valeur absente, chaîne vide pour None.
        /// </summary>
        public static string ConvertToDisplayString(ECustomerAdvertisingOption? advertisingOption)
        {
            if (!advertisingOption.HasValue) return null;
            var names = new List<string>();
            foreach (ECustomerAdvertisingOption option in Enum.GetValues(typeof(ECustomerAdvertisingOption)))
            {
                if (option != ECustomerAdvertisingOption.None && (advertisingOption.Value & option) == option)
                    names.Add(option.ToString());
            }
            return string.Join(", ", names);
        }
    }
}
