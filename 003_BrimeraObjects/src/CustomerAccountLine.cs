/*
 * Defines a serializable customer-account row with identity, contact, address, company identifiers
 * and account totals, each property carrying a French display label. Only AccountNumber, Login,
 * Email1, Email2 and IsActive send change notifications, through BaseObject's
 * NotifyPropertyChanged and only when the new value differs. The other properties are plain
 * auto-properties. Two read-only display strings, for status and advertising option, are derived
 * from stored numeric values and are not data members, so they are not serialized.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects {
    /// <summary>
    /// Il s'agit des infos générales concernant le client avec ses ventes.
    /// Utilisé pour le compte client
    /// </summary>
    [DataContract]
    public class CustomerAccountLine : BaseObject {

        public CustomerAccountLine() {
        }

        /// <summary>
        /// CreateDate and BirthDate are not nullable, so an unset value reads DateTime.MinValue;
        /// LastVisitDate further down is nullable instead.
        /// </summary>
        [Display(Name = "Date de création")]
        [DataMember]
        public DateTime CreateDate { get; set; }

        [Display(Name = "Date de naissance")]
        [DataMember]
        public DateTime BirthDate { get; set; }

        #region Code

        /// <summary>
        /// Backing field for AccountNumber; the setter compares before assigning, so setting the
        /// same value again raises no notification.
        /// </summary>
        private string _AccountNumber;
        [Display(Name = "Numéro de compte")]
        [DataMember]
        public string AccountNumber {
            get { return _AccountNumber; }
            set {
                // String inequality compares content, so assigning an equal text held in a
                // different string instance skips both the assignment and the notification.
                if (_AccountNumber != value) {
                    _AccountNumber = value;
                    NotifyPropertyChanged("AccountNumber");
                }
            }
        }

        private string _Login;
        [Display(Name = "Login")]
        [DataMember]
        public string Login {
            get { return _Login; }
            set {
                if (_Login != value) {
                    _Login = value;
                    NotifyPropertyChanged("Login");
                }
            }
        }

        private string _Email1;
        [Display(Name = "Email1")]
        [DataMember]
        public string Email1 {
            get { return _Email1; }
            set {
                if (_Email1 != value) {
                    _Email1 = value;
                    NotifyPropertyChanged("Email1");
                }
            }
        }

        private string _Email2;
        [Display(Name = "Email2")]
        [DataMember]
        public string Email2 {
            get { return _Email2; }
            set {
                if (_Email2 != value) {
                    _Email2 = value;
                    NotifyPropertyChanged("Email2");
                }
            }
        }

        /// <summary>
        /// Unlike the properties above, FirstName and the auto-properties after it send no change
        /// notification; IsActive is the only notifying property further down.
        /// </summary>
        [Display(Name = "Prénom")]
        [DataMember]
        public string FirstName { get; set; }

        [Display(Name = "Nom")]
        [DataMember]
        public string LastName { get; set; }

        [Display(Name = "Genre")]
        [DataMember]
        public string Gender { get; set; }

        [Display(Name = "Tel1")]
        [DataMember]
        public string Phone1 { get; set; }

        [Display(Name = "Tel2")]
        [DataMember]
        public string Phone2 { get; set; }

        [Display(Name = "Adresse")]
        [DataMember]
        public string PrimaryAddressLine1 { get; set; }

        [Display(Name = "Complément adresse")]
        [DataMember]
        public string PrimaryAddressAdditionalInfo { get; set; }

        [Display(Name = "Ville")]
        [DataMember]
        public string PrimaryAddressCity { get; set; }

        [Display(Name = "Code postal")]
        [DataMember]
        public string PrimaryAddressPostalCode { get; set; }

        [Display(Name = "Description")]
        [DataMember]
        public string Description { get; set; }

        private bool _IsActive;
        [Display(Name = "Actif")]
        [DataMember]
        public bool IsActive {
            get { return _IsActive; }
            set {
                if (_IsActive != value) {
                    _IsActive = value;
                    NotifyPropertyChanged("IsActive");
                }
            }
        }

        [Display(Name = "Dernière visite")]
        [DataMember]
        public DateTime? LastVisitDate { get; set; }

        [Display(Name = "Nombre de visite")]
        [DataMember]
        public int VisitCount { get; set; }

        [Display(Name = "Récompenses")]
        [DataMember]
        public string Rewards { get; set; }

        [Display(Name = "Société")]
        [DataMember]
        public bool IsSociety { get; set; }

        [Display(Name = "Siret")]
        [DataMember]
        public string AltId1 { get; set; }

        [Display(Name = "Code APE")]
        [DataMember]
        public string AltId2 { get; set; }

        [Display(Name = "No TVA")]
        [DataMember]
        public string AltId3 { get; set; }

        [Display(Name = "Contact")]
        [DataMember]
        public string ContactName { get; set; }

        [Display(Name = "Groupe")]
        [DataMember]
        public string GroupInfo { get; set; }

        #endregion

        #region Processed

        /// <summary>
        /// These totals are nullable decimals, so each can be absent, whereas
        /// CustomerAccountFidelityPoints and CustomerAccountBalance below are plain decimals that
        /// read 0 when unset.
        /// </summary>
        [Display(Name = "Init à Facturer")]
        [DataMember]
        public decimal? InitialSessionTotalDue { get; set; }

        [Display(Name = "Init solde")]
        [DataMember]
        public decimal? InitialCustomerAccountBalance { get; set; }

        [Display(Name = "Init CA")]
        [DataMember]
        public decimal? InitialAllTotalDue { get; set; }

        [Display(Name = "Total achat")]
        [DataMember]
        public decimal? AllTotalDue { get; set; }

        [Display(Name = "A facturer")]
        [DataMember]
        public decimal? SessionTotalDue { get; set; }

        [Display(Name = "Points fid")]
        [DataMember]
        public decimal CustomerAccountFidelityPoints { get; set; }

        [Display(Name = "Solde client")]
        [DataMember]
        public decimal CustomerAccountBalance { get; set; }

        /// <summary>
        /// Stored as an int and cast to ECustomerAdvertisingOption? only when displayed; a null
        /// value stays null through that cast.
        /// </summary>
        [Display(Name = "Valeur démarcharge")]
        [DataMember]
        public int? AdvertisingOption { get; set; }

        /// <summary>
        /// Not a data member, so after deserialization this cache starts null and the text is
        /// rebuilt from the serialized AdvertisingOption on first read.
        /// </summary>
        private string _DisplayAdvertisingOption;
        [Display(Name = "Démarcharge")]
        public string DisplayAdvertisingOption {
            get {
                // Converts only while the cache is null: the first read fills it and later reads
                // return the stored text. If the conversion yields null, it runs again on the next
                // read.
                if (_DisplayAdvertisingOption == null) _DisplayAdvertisingOption = Customer.ConvertToDisplayString((ECustomerAdvertisingOption?)AdvertisingOption);
                return _DisplayAdvertisingOption;
            }
        }

        [Display(Name = "Date modification démarcharge")]
        [DataMember]
        public DateTime ModifiedDate { get; set; }

        [Display(Name = "Valeur Statut")]
        [DataMember]
        public int Status { get; set; }

        [Display(Name = "Statut")]
        public string DisplayStatus {
            get {
                // Only EBusinessEntityStatus.Deleted gives "Supprimé"; every other Status value,
                // including numbers outside the enum, reads "Actif". This text is computed on each
                // read and not serialized.
                if (Status == (int)EBusinessEntityStatus.Deleted) return "Supprimé";
                return "Actif";
            }
        }

        #endregion
    }
}
