using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Free comment attached to an order line (cooking, others...), grouped by category and
    /// shown in Index order.
    /// </summary>
    [DataContract]
    public class Adjective : BaseObject
    {
        /// <summary>
        /// Category names the app compares with; they match ASAdjectiveManager.CookingCategory and
        /// OthersCategory.
        /// </summary>
        public static readonly string CategoryCooking = "CUISSON";
        public static readonly string CategoryOthers = "AUTRES";

        [DataMember]
        public Guid AdjectiveId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Category { get; set; }

        [DataMember]
        public int Index { get; set; }

        [DataMember]
        public DateTime xModifiedDate { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
