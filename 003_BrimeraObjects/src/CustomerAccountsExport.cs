/*
 * Bundles arrays of customers and their related persons, addresses, options and link records into
 * one data contract for export. The x-prefixed members are written alongside the arrays, and
 * Length counts only the Customers array.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects {
    /// <summary>
    /// Stock les objets techniques sous forme de JSON pour gérer un stockage et le transfert entre 2 machines
    /// </summary>
    [DataContract]
    public class CustomerAccountsExport {

        [DataMember]
        public Customer[] Customers { get; set; }
        [DataMember]
        public Person[] Persons { get; set; }
        [DataMember]
        public PersonAddress[] PersonAddresses { get; set; }
        [DataMember]
        public Address[] Addresses { get; set; }
        [DataMember]
        public CustomerOption[] CustomerOptions { get; set; }
        [DataMember]
        public OptionForCustomer[] OptionForCustomers { get; set; }


        [DataMember]
        public int xExportType { get; set; }
        [DataMember]
        public DateTime xCreatedDate { get; set; }
        [DataMember]
        public DateTime xMinModifiedDate { get; set; }
        [DataMember]
        public string xCreatedMachineName { get; set; }
        [DataMember]
        public string xBusinessEntityName { get; set; }
        [DataMember]
        public string xBrimeraCode { get; set; }

        /// <summary>
        /// Not a data member, so it is recomputed from Customers after deserialization. A null
        /// Customers array gives 0, and 12 customers with 30 addresses give 12.
        /// </summary>
        public int Length {
            get {
                int l = 0;
                if (Customers != null) l = Customers.Length;
                return l;
            }
        }
    }
}
