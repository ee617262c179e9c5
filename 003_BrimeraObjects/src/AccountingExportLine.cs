/*
 * Holds one line of an accounting export as a plain data object, with every property marked for
 * data-contract serialization and given a display name equal to its own name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// With DataContract, only members marked DataMember are serialized, so a new property added
    /// without that attribute is left out.
    /// </summary>
    [DataContract]
    public class AccountingExportLine : BaseObject
    {
        public AccountingExportLine() : base()
        {
        }

        [Display(Name = "Date")]
        [DataMember]
        public DateTime Date { get; set; }

        [Display(Name = "Index")]
        [DataMember]
        public String Index { get; set; }

        [Display(Name = "JournalCode")]
        [DataMember]
        public String JournalCode { get; set; }

        [Display(Name = "CompteNum")]
        [DataMember]
        public String CompteNum { get; set; }

        [Display(Name = "CompteLib")]
        [DataMember]
        public String CompteLib { get; set; }

        /// <summary>
        /// Debit and Credit are separate non-nullable decimals, so an unset side reads as 0 rather
        /// than null.
        /// </summary>
        [Display(Name = "Debit")]
        [DataMember]
        public decimal Debit { get; set; }

        [Display(Name = "Credit")]
        [DataMember]
        public decimal Credit { get; set; }

        [Display(Name = "PieceRef")]
        [DataMember]
        public String PieceRef { get; set; }

        [Display(Name = "Poste")]
        [DataMember]
        public String Poste { get; set; }
    }
}
