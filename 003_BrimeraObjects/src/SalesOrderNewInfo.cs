using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    // Nouveau Modèle SalesOrder
    // SalesOrderNewInfo permet de spécifier :
    //      - Le pax && le nom de la table dans le cas des vente sur place qui se font. 
    //      - Le UserLogin => Celui qui a ouvert la vente.
    // Un modèle basé sur l'heritage d'un SalesOrder n'était pas sạge.
    [DataContract]
    public class SalesOrderNewInfo
    {
        /// <summary>
        /// Serialized fields for opening an order; every member needs DataMember or it is dropped
        /// on the wire.
        /// </summary>
        [DataMember]   public Int32 GuestCount { get; set; }
        [DataMember]   public String OwnerUserLogin { get; set; }
        [DataMember]   public String EditUserLogin { get; set; }
        [DataMember]   public String EditPosMachineName { get; set; }
        [DataMember]   public String CreatePosMachineName { get; set; }
        [DataMember]   public bool IsOffLine { get; set; }
        [DataMember]   public string BusinessEntityBrimeraCode { get; set; }

        /// <summary>
        /// Null leaves the sales type or location unset, as opposed to Guid.Empty, which is still a
        /// value.
        /// </summary>
        [DataMember]   public Guid? SalesTypeId { get; set; }
        [DataMember]   public Guid? SalesLocationItemId { get; set; }
        [DataMember]   public string SalesOrderName { get; set; }
        /// <summary>
        /// Only a switch carried to the receiver; how the suffix is built is decided elsewhere.
        /// </summary>
        [DataMember]   public bool AddCountSuffix { get; set; }
    }
}
