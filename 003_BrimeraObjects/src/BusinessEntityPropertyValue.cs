/*
 * Stores one coded property of a business entity as a serializable record. It has a nullable slot
 * for each kind of value (bool, string, int, double and date), so a single row shape can hold
 * values of different kinds. No property raises change notifications, and nothing here limits a
 * record to one filled slot.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
namespace Brimera.Objects
{
    [DataContract]
    public class BusinessEntityPropertyValue : BaseObject
    {
        public BusinessEntityPropertyValue()
        {
        }
        [DataMember]
        public Guid BusinessEntityId { get; set; }
        [DataMember]
        public DateTime xModifiedDate { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool? ValueBool { get; set; }
        [DataMember]
        public string ValueString { get; set; }
        [DataMember]
        public int? ValueInt { get; set; }
        [DataMember]
        public double? ValueDouble { get; set; }
        [DataMember]
        public DateTime? ValueDate { get; set; }

        /// <summary>
        /// Known Code values. They are static fields rather than constants and carry no DataMember
        /// attribute, so they are never serialized with instances.
        /// </summary>
        public static string ArchiveServerCredentialDataCode = "ArchiveServerCredentialDataCode";
        public static string OriginalCashDrawerValueForESPCode = "OriginalCashDrawerValueForESP";
        public static string UberEatsCreditsAndExpirationCode = "UberEatsCreditAndExpiration";
        public static string ValidationCodeForExternalRequestCode = "ValidationCodeForExternalRequest";
        public static string LastLocalFullBackUpDateCode = "LastLocalFullBackUpDate";
    }
}
