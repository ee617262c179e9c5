using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Whole configuration a terminal downloads from the server: reference data (products, pages,
    /// sales types, taxes...), terminals, users and the business entity's configuration states.
    /// </summary>
    [DataContract]
    public class ConfigObject : BaseObject
    {
        /// <summary>
        /// Server clock when the configuration was built; used to compute the server time offset.
        /// </summary>
        [DataMember]
        public DateTime ServerDate { get; set; }

        /// <summary>
        /// Server version, compared part by part as numbers (Appx.CompareVersion) to choose routes.
        /// </summary>
        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public string PosId { get; set; }

        /// <summary>
        /// Date the configuration counts as loaded; moved forward to delay its expiry.
        /// </summary>
        [DataMember]
        public DateTime xModifiedDate { get; set; }

        [DataMember]
        public BusinessEntity[] BusinessEntities { get; set; }

        [DataMember]
        public SystemConfigurationState[] BusinessEntitySystemConfigurationStates { get; set; }

        [DataMember]
        public Product[] Products { get; set; }

        [DataMember]
        public ProductSet[] ProductSets { get; set; }

        [DataMember]
        public ProductSetPage[] ProductSetPages { get; set; }

        [DataMember]
        public ProductConfiguration[] ProductConfigurations { get; set; }

        /// <summary>
        /// Pages of the product keyboards (Standard and Alternate pages).
        /// </summary>
        [DataMember]
        public ProductPage[] ProductPagesFromKeyboards { get; set; }

        /// <summary>
        /// Pages of the product sets (side dish, set, voucher, with or without, modifier pages).
        /// </summary>
        [DataMember]
        public ProductPage[] ProductPagesFromSets { get; set; }

        [DataMember]
        public ProductItem[] ProductItemsFromKeyboards { get; set; }

        [DataMember]
        public ProductItem[] ProductItemsFromSets { get; set; }

        [DataMember]
        public SalesType[] SalesTypes { get; set; }

        [DataMember]
        public Tax[] Taxes { get; set; }

        [DataMember]
        public Adjective[] Adjectives { get; set; }

        [DataMember]
        public PaymentType[] PaymentTypes { get; set; }

        [DataMember]
        public PosMachine[] PosMachines { get; set; }

        [DataMember]
        public SalesLocation[] SalesLocations { get; set; }

        [DataMember]
        public SalesLocationItem[] SalesLocationItems { get; set; }

        [DataMember]
        public User[] Users { get; set; }
    }
}
