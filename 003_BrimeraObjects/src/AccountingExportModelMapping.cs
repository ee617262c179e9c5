/*
 * Builds a fixed set of accounting export mappings for the sales journal (VE) and the cash journal
 * (CS). Each mapping carries a code, a journal code, an account number, an account label and a
 * description. The constructor fills both the named properties and the private list through
 * BuildMappings. Load then overwrites the journal, account number and label of each mapping by
 * code from stored SimpleMapping rows, and ToSimpleMappings writes the list back out in that same
 * shape. Transform rebuilds the defaults and, for models 1 and 2, blanks one journal's account
 * numbers, so any values loaded before it are lost.
 */
using Brimera.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Only the properties marked DataMember take part in data contract serialization; _List has no
    /// such attribute and is not written with them.
    /// </summary>
    [DataContract]
    public class AccountingExportModelMapping : BaseObject
    {

        /// <summary>
        /// Every mapping sits here in the order BuildMappings adds it; GetByCode searches this list
        /// and ToSimpleMappings writes it out. BuildMappings only appends, so a new list must be
        /// put in place before each rebuild, as Transform does, or every code would appear twice.
        /// </summary>
        private List<AccountingExportMapping> _List = new List<AccountingExportMapping>();

        /// <summary>
        /// Field initializers run before this body, so _List already exists when BuildMappings
        /// appends to it; a new instance starts with the same chart that Transform(0) restores.
        /// </summary>
        public AccountingExportModelMapping()
        {
            this.BuildMappings();
        }


        /// <summary>
        /// Payment and special entries of the sales journal. GetByCode and Load match on the Code
        /// string set in BuildMappings, not on the property name.
        /// </summary>
        [DataMember]
        public AccountingExportMapping VE_AMEX { get; set; }
        [DataMember]
        public AccountingExportMapping VE_ESP { get; set; }
        [DataMember]
        public AccountingExportMapping VE_CB { get; set; }
        [DataMember]
        public AccountingExportMapping VE_CH { get; set; }
        [DataMember]
        public AccountingExportMapping VE_CHV { get; set; }
        [DataMember]
        public AccountingExportMapping VE_TR { get; set; }
        /// <summary>
        /// BuildMappings gives this property the Code VE_CB_CRT, not VE_CB_CTR, so lookups must use
        /// VE_CB_CRT.
        /// </summary>
        [DataMember]
        public AccountingExportMapping VE_CB_CTR { get; set; }
        [DataMember]
        public AccountingExportMapping VE_DIV { get; set; }
        [DataMember]
        public AccountingExportMapping VE_VIR { get; set; }
        [DataMember]
        public AccountingExportMapping VE_PERTE { get; set; }
        [DataMember]
        public AccountingExportMapping VE_AVOIR { get; set; }
        [DataMember]
        public AccountingExportMapping VE_BON { get; set; }
        [DataMember]
        public AccountingExportMapping VE_CL { get; set; }
        [DataMember]
        public AccountingExportMapping VE_AJUST_CL { get; set; }
        [DataMember]
        public AccountingExportMapping VE_A_FACTURER { get; set; }
        [DataMember]
        public AccountingExportMapping VE_BON_FID { get; set; }
        [DataMember]
        public AccountingExportMapping VE_BON_CADEAU { get; set; }
        [DataMember]
        public AccountingExportMapping VE_BON_EXT { get; set; }
        [DataMember]
        public AccountingExportMapping VE_CB_LESS { get; set; }
        [DataMember]
        public AccountingExportMapping VE_CB_AUTO { get; set; }
        [DataMember]
        public AccountingExportMapping VE_ESP_AUTO { get; set; }

        /// <summary>
        /// The only VE entry with Index 10000000; it is added first, so it heads the list and the
        /// ToSimpleMappings output.
        /// </summary>
        [DataMember]
        public AccountingExportMapping VE_CL_PF { get; set; }
        /// <summary>
        /// Revenue (HT) and VAT (TVA) entries for products in tax slots 0 to 3. ComputeCode builds
        /// these codes: prefix VE_HT, tax code A and group PRODUIT give VE_HT1_Pdt.
        /// </summary>
        [DataMember]
        public AccountingExportMapping VE_HT0_Pdt { get; set; }
        [DataMember]
        public AccountingExportMapping VE_HT1_Pdt { get; set; }
        [DataMember]
        public AccountingExportMapping VE_HT2_Pdt { get; set; }
        [DataMember]
        public AccountingExportMapping VE_HT3_Pdt { get; set; }
        [DataMember]
        public AccountingExportMapping VE_TVA0_Pdt { get; set; }
        [DataMember]
        public AccountingExportMapping VE_TVA1_Pdt { get; set; }
        [DataMember]
        public AccountingExportMapping VE_TVA2_Pdt { get; set; }
        [DataMember]
        public AccountingExportMapping VE_TVA3_Pdt { get; set; }
        /// <summary>
        /// The service block mirrors the product block; ComputeCode maps the group SERVICE to the
        /// Svc suffix.
        /// </summary>
        [DataMember]

        public AccountingExportMapping VE_HT0_Svc { get; set; }
        [DataMember]
        public AccountingExportMapping VE_HT1_Svc { get; set; }
        [DataMember]
        public AccountingExportMapping VE_HT2_Svc { get; set; }
        [DataMember]
        public AccountingExportMapping VE_HT3_Svc { get; set; }
        [DataMember]
        public AccountingExportMapping VE_TVA0_Svc { get; set; }
        [DataMember]
        public AccountingExportMapping VE_TVA1_Svc { get; set; }
        [DataMember]
        public AccountingExportMapping VE_TVA2_Svc { get; set; }
        [DataMember]
        public AccountingExportMapping VE_TVA3_Svc { get; set; }

        /// <summary>
        /// The merchandise block; ComputeCode maps the group MARCHANDISE to the Gd suffix.
        /// </summary>
        [DataMember]
        public AccountingExportMapping VE_HT0_Gd { get; set; }
        [DataMember]
        public AccountingExportMapping VE_HT1_Gd { get; set; }
        [DataMember]
        public AccountingExportMapping VE_HT2_Gd { get; set; }
        [DataMember]
        public AccountingExportMapping VE_HT3_Gd { get; set; }
        [DataMember]
        public AccountingExportMapping VE_TVA0_Gd { get; set; }
        [DataMember]
        public AccountingExportMapping VE_TVA1_Gd { get; set; }
        [DataMember]
        public AccountingExportMapping VE_TVA2_Gd { get; set; }
        [DataMember]
        public AccountingExportMapping VE_TVA3_Gd { get; set; }



        /// <summary>
        /// Cash journal entries. ComputeCashAccountCode builds their codes from a payment type:
        /// prefix CS and type CB give CS_CB.
        /// </summary>
        [DataMember]
        public AccountingExportMapping CS_AMEX { get; set; }
        [DataMember]
        public AccountingExportMapping CS_ESP { get; set; }
        [DataMember]
        public AccountingExportMapping CS_CB { get; set; }
        [DataMember]
        public AccountingExportMapping CS_CH { get; set; }
        [DataMember]
        public AccountingExportMapping CS_CHV { get; set; }
        [DataMember]
        public AccountingExportMapping CS_TR { get; set; }
        [DataMember]
        public AccountingExportMapping CS_CB_CTR { get; set; }
        [DataMember]
        public AccountingExportMapping CS_DIV { get; set; }
        [DataMember]
        public AccountingExportMapping CS_VIR { get; set; }
        /// <summary>
        /// GetByCode also returns this entry when asked for the exact code CS_PERTE.
        /// </summary>
        [DataMember]
        public AccountingExportMapping CS_ECART { get; set; }
        [DataMember]
        public AccountingExportMapping CS_AVOIR { get; set; }
        [DataMember]
        public AccountingExportMapping CS_BON { get; set; }
        [DataMember]
        public AccountingExportMapping CS_CL { get; set; }
        [DataMember]
        public AccountingExportMapping CS_AJUST_CL { get; set; }
        [DataMember]
        public AccountingExportMapping CS_A_FACTURER { get; set; }
        [DataMember]
        public AccountingExportMapping CS_BON_FID { get; set; }
        [DataMember]
        public AccountingExportMapping CS_BON_CADEAU { get; set; }
        [DataMember]
        public AccountingExportMapping CS_BON_EXT { get; set; }
        [DataMember]
        public AccountingExportMapping CS_CB_LESS { get; set; }
        [DataMember]
        public AccountingExportMapping CS_CB_AUTO { get; set; }
        [DataMember]
        public AccountingExportMapping CS_ESP_AUTO { get; set; }

        /// <summary>
        /// Shares account 511ESP and label ESP with CS_ESP, but keeps its own Code, so the two can
        /// be remapped separately.
        /// </summary>
        [DataMember]
        public AccountingExportMapping CS_SORTIE { get; set; }

        /// <summary>
        /// The only mapping built with IsInverseValue set to true.
        /// </summary>
        [DataMember]
        public AccountingExportMapping CS_CAISSE { get; set; }


        /// <summary>
        /// Creates every default mapping, stores it in its property and appends it to _List, in a
        /// fixed order that ToSimpleMappings keeps. It reassigns all properties but never clears
        /// _List, so callers must supply a fresh list first. Several entries share an account
        /// number, such as 511BON for the three voucher entries of each journal and 44571000 for
        /// the slot 0 VAT of products, services and merchandise. Those entries stay distinct only
        /// by Code.
        /// </summary>
        private void BuildMappings()
        {
            // Added before the payment entries, with an Index of its own.
            this.VE_CL_PF = new AccountingExportMapping() { Code = "VE_CL_PF", Index = "10000000", JournalCode = "VE", CompteNum = "411", CompteLib = "Compte client préfixe", Description = "Vente : Compte client préfixe" };
            this._List.Add(this.VE_CL_PF);

            // CAS SPECIAUX VENTE
            this.VE_AMEX = new AccountingExportMapping() { Code = "VE_AMEX", Index = "00000000", JournalCode = "VE", CompteNum = "511AMEX", CompteLib = "Recette AMEX", Description = "Vente : Recette American Express (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_AMEX);
            this.VE_ESP = new AccountingExportMapping() { Code = "VE_ESP", Index = "00000000", JournalCode = "VE", CompteNum = "511ESP", CompteLib = "Recette ESP", Description = "Vente : Recette espèce (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_ESP);
            this.VE_CB = new AccountingExportMapping() { Code = "VE_CB", Index = "00000000", JournalCode = "VE", CompteNum = "511CB", CompteLib = "Recette CB", Description = "Vente : Recette carte bancaire (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_CB);
            this.VE_CH = new AccountingExportMapping() { Code = "VE_CH", Index = "00000000", JournalCode = "VE", CompteNum = "511CH", CompteLib = "Recette CH", Description = "Vente : Recette chèque (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_CH);
            this.VE_CHV = new AccountingExportMapping() { Code = "VE_CHV", Index = "00000000", JournalCode = "VE", CompteNum = "511ANCV", CompteLib = "Recette ANCV", Description = "Vente : Recette ANCV (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_CHV);
            this.VE_TR = new AccountingExportMapping() { Code = "VE_TR", Index = "00000000", JournalCode = "VE", CompteNum = "511TR", CompteLib = "Recette TR", Description = "Vente : Recette ticket resto (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_TR);
            // The Code VE_CB_CRT and account 511CB_CRT order their letters differently from the
            // property name VE_CB_CTR.
            this.VE_CB_CTR = new AccountingExportMapping() { Code = "VE_CB_CRT", Index = "00000000", JournalCode = "VE", CompteNum = "511CB_CRT", CompteLib = "Recette CB CRT", Description = "Vente : Recette ticket resto électronique (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_CB_CTR);
            this.VE_DIV = new AccountingExportMapping() { Code = "VE_DIV", Index = "00000000", JournalCode = "VE", CompteNum = "511DIV", CompteLib = "Recette DIV", Description = "Vente : Recette règlement divers (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_DIV);
            this.VE_VIR = new AccountingExportMapping() { Code = "VE_VIR", Index = "00000000", JournalCode = "VE", CompteNum = "511VIR", CompteLib = "Recette VIR", Description = "Vente : Recette virement (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_VIR);
            this.VE_PERTE = new AccountingExportMapping() { Code = "VE_PERTE", Index = "00000000", JournalCode = "VE", CompteNum = "511PERTE", CompteLib = "PERTE", Description = "Vente : Recette perte (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_PERTE);
            this.VE_AVOIR = new AccountingExportMapping() { Code = "VE_AVOIR", Index = "00000000", JournalCode = "VE", CompteNum = "511AVOIR", CompteLib = "Recette AVOIR", Description = "Vente : Recette Avoir caisse (reçu = débit, émis = crédit)" };
            this._List.Add(this.VE_AVOIR);
            // The card entry under the name BON uses account 511CARTE_CDX, while the entries below
            // whose names end in _CADEAU, _FID and _EXT use 511BON.
            this.VE_BON = new AccountingExportMapping() { Code = "VE_BON", Index = "00000000", JournalCode = "VE", CompteNum = "511CARTE_CDX", CompteLib = "Recette CARTE CADEAU", Description = "Vente : Recette Carte Cadeau (reçu = débit, émis = crédit)" };
            this._List.Add(this.VE_BON);
            this.VE_CL = new AccountingExportMapping() { Code = "VE_CL", Index = "00000000", JournalCode = "VE", CompteNum = "511CL", CompteLib = "Recette COMPTE CLIENT", Description = "Vente : Recette Compte client caisse (mise = débit, règlement = crédit)" };
            this._List.Add(this.VE_CL);
            this.VE_AJUST_CL = new AccountingExportMapping() { Code = "VE_AJUST_CL", Index = "00000000", JournalCode = "VE", CompteNum = "511AJ_CPT_CLIENT", CompteLib = "Recette AJUSTEMENT COMPTE CLIENT", Description = "Vente : Recette Ajustement Compte client caisse" };
            this._List.Add(this.VE_AJUST_CL);
            this.VE_A_FACTURER = new AccountingExportMapping() { Code = "VE_A_FACTURER", Index = "00000000", JournalCode = "VE", CompteNum = "511_A_FACTURER", CompteLib = "Recette A FACTURER", Description = "Vente : Recette ticket à facturer" };
            this._List.Add(this.VE_A_FACTURER);
            // Gift, loyalty and external vouchers all post to 511BON with the same label; only
            // Code and Description tell them apart.
            this.VE_BON_CADEAU = new AccountingExportMapping() { Code = "VE_BON_CADEAU", Index = "00000000", JournalCode = "VE", CompteNum = "511BON", CompteLib = "Recette BON", Description = "Vente : Recette Bon Cadeau (reçu = débit, émis = crédit)" };
            this._List.Add(this.VE_BON_CADEAU);
            this.VE_BON_FID = new AccountingExportMapping() { Code = "VE_BON_FID", Index = "00000000", JournalCode = "VE", CompteNum = "511BON", CompteLib = "Recette BON", Description = "Vente : Recette Bon Fidelite (reçu = débit, émis = crédit)" };
            this._List.Add(this.VE_BON_FID);
            this.VE_BON_EXT = new AccountingExportMapping() { Code = "VE_BON_EXT", Index = "00000000", JournalCode = "VE", CompteNum = "511BON", CompteLib = "Recette BON", Description = "Vente : Recette Bon Externe (reçu = débit, émis = crédit)" };
            this._List.Add(this.VE_BON_EXT);
            // Contactless and automatic card entries reuse the account 511CB and the label of
            // VE_CB, and VE_ESP_AUTO does the same with VE_ESP.
            this.VE_CB_LESS = new AccountingExportMapping() { Code = "VE_CB_LESS", Index = "00000000", JournalCode = "VE", CompteNum = "511CB", CompteLib = "Recette CB", Description = "Vente : Recette CB sans contact (reçu = débit, émis = crédit)" };
            this._List.Add(this.VE_CB_LESS);
            this.VE_CB_AUTO = new AccountingExportMapping() { Code = "VE_CB_AUTO", Index = "00000000", JournalCode = "VE", CompteNum = "511CB", CompteLib = "Recette CB", Description = "Vente : Recette CB auto (reçu = débit, émis = crédit)" };
            this._List.Add(this.VE_CB_AUTO);
            this.VE_ESP_AUTO = new AccountingExportMapping() { Code = "VE_ESP_AUTO", Index = "00000000", JournalCode = "VE", CompteNum = "511ESP", CompteLib = "Recette ESP", Description = "Vente : Recette ESP auto (reçu = débit, émis = crédit)" };
            this._List.Add(this.VE_ESP_AUTO);

            // Each tax slot has an HT entry and a TVA entry. The CompteLib labels read 0% for slot
            // 0, 5,5% for slot 1, 10% for slot 2 and 20% for slot 3. The two Index values of a
            // slot differ only in the sixth character, 1 for HT and 2 for TVA, as with 00004100
            // and 00004200 here.
            this.VE_HT0_Pdt = new AccountingExportMapping() { Code = "VE_HT0_Pdt", Index = "00004100", JournalCode = "VE", CompteNum = "70100000", CompteLib = "Recette Produit à 0%", Description = "Vente : Recette hors taxe sur Produit TVA zéro (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_HT0_Pdt);
            this.VE_HT1_Pdt = new AccountingExportMapping() { Code = "VE_HT1_Pdt", Index = "00003100", JournalCode = "VE", CompteNum = "70100001", CompteLib = "Recette Produit à 5,5%", Description = "Vente : Recette hors taxe sur Produit TVA réduit (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_HT1_Pdt);
            this.VE_HT2_Pdt = new AccountingExportMapping() { Code = "VE_HT2_Pdt", Index = "00002100", JournalCode = "VE", CompteNum = "70100002", CompteLib = "Recette Produit à 10%", Description = "Vente : Recette hors taxe sur Produit TVA intermédiaire (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_HT2_Pdt);
            this.VE_HT3_Pdt = new AccountingExportMapping() { Code = "VE_HT3_Pdt", Index = "00001100", JournalCode = "VE", CompteNum = "70100003", CompteLib = "Recette Produit à 20%", Description = "Vente : Recette hors taxe sur Produit TVA normal (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_HT3_Pdt);
            this.VE_TVA0_Pdt = new AccountingExportMapping() { Code = "VE_TVA0_Pdt", Index = "00004200", JournalCode = "VE", CompteNum = "44571000", CompteLib = "TVA/Recette Produit à 0%", Description = "Vente : TVA récoltée sur Produit TVA zéro (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_TVA0_Pdt);
            this.VE_TVA1_Pdt = new AccountingExportMapping() { Code = "VE_TVA1_Pdt", Index = "00003200", JournalCode = "VE", CompteNum = "44571001", CompteLib = "TVA/Recette Produit à 5,5%", Description = "Vente : TVA récoltée sur Produit TVA réduit (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_TVA1_Pdt);
            this.VE_TVA2_Pdt = new AccountingExportMapping() { Code = "VE_TVA2_Pdt", Index = "00002200", JournalCode = "VE", CompteNum = "44571002", CompteLib = "TVA/Recette Produit à 10%", Description = "Vente : TVA récoltée sur Produit TVA intermédiaire (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_TVA2_Pdt);
            this.VE_TVA3_Pdt = new AccountingExportMapping() { Code = "VE_TVA3_Pdt", Index = "00001200", JournalCode = "VE", CompteNum = "44571003", CompteLib = "TVA/Recette Produit à 20%", Description = "Vente : TVA récoltée sur Produit TVA normal (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_TVA3_Pdt);

            // Service revenue uses accounts starting 706 where products use 701, while the TVA
            // accounts 44571000 to 44571003 are the same as for products.
            this.VE_HT0_Svc = new AccountingExportMapping() { Code = "VE_HT0_Svc", Index = "00014100", JournalCode = "VE", CompteNum = "70600000", CompteLib = "Recette Service à 0%", Description = "Vente : Recette hors taxe sur Service TVA zéro (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_HT0_Svc);
            this.VE_HT1_Svc = new AccountingExportMapping() { Code = "VE_HT1_Svc", Index = "00013100", JournalCode = "VE", CompteNum = "70600001", CompteLib = "Recette Service à 5,5%", Description = "Vente : Recette hors taxe sur Service TVA réduit (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_HT1_Svc);
            this.VE_HT2_Svc = new AccountingExportMapping() { Code = "VE_HT2_Svc", Index = "00012100", JournalCode = "VE", CompteNum = "70600002", CompteLib = "Recette Service à 10%", Description = "Vente : Recette hors taxe sur Service TVA intermédiaire (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_HT2_Svc);
            this.VE_HT3_Svc = new AccountingExportMapping() { Code = "VE_HT3_Svc", Index = "00011100", JournalCode = "VE", CompteNum = "70600003", CompteLib = "Recette Service à 20%", Description = "Vente : Recette hors taxe sur Service TVA normal (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_HT3_Svc);
            this.VE_TVA0_Svc = new AccountingExportMapping() { Code = "VE_TVA0_Svc", Index = "00014200", JournalCode = "VE", CompteNum = "44571000", CompteLib = "TVA/Recette Service à 0%", Description = "Vente : TVA récoltée sur Service TVA zéro (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_TVA0_Svc);
            this.VE_TVA1_Svc = new AccountingExportMapping() { Code = "VE_TVA1_Svc", Index = "00013200", JournalCode = "VE", CompteNum = "44571001", CompteLib = "TVA/Recette Service à 5,5%", Description = "Vente : TVA récoltée sur Service TVA réduit (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_TVA1_Svc);
            this.VE_TVA2_Svc = new AccountingExportMapping() { Code = "VE_TVA2_Svc", Index = "00012200", JournalCode = "VE", CompteNum = "44571002", CompteLib = "TVA/Recette Service à 10%", Description = "Vente : TVA récoltée sur Service TVA intermédiaire (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_TVA2_Svc);
            this.VE_TVA3_Svc = new AccountingExportMapping() { Code = "VE_TVA3_Svc", Index = "00011200", JournalCode = "VE", CompteNum = "44571003", CompteLib = "TVA/Recette Service à 20%", Description = "Vente : TVA récoltée sur Service TVA normal (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_TVA3_Svc);

            // Merchandise revenue uses accounts starting 707 and again shares the four TVA
            // accounts.
            this.VE_HT0_Gd = new AccountingExportMapping() { Code = "VE_HT0_Gd", Index = "00024100", JournalCode = "VE", CompteNum = "70700000", CompteLib = "Recette Marchandise à 0%", Description = "Vente : Recette hors taxe sur Marchandise TVA zéro (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_HT0_Gd);
            this.VE_HT1_Gd = new AccountingExportMapping() { Code = "VE_HT1_Gd", Index = "00023100", JournalCode = "VE", CompteNum = "70700001", CompteLib = "Recette Marchandise à 5,5%", Description = "Vente : Recette hors taxe sur Marchandise TVA réduit (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_HT1_Gd);
            this.VE_HT2_Gd = new AccountingExportMapping() { Code = "VE_HT2_Gd", Index = "00022100", JournalCode = "VE", CompteNum = "70700002", CompteLib = "Recette Marchandise à 10%", Description = "Vente : Recette hors taxe sur Marchandise TVA intermédiaire (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_HT2_Gd);
            this.VE_HT3_Gd = new AccountingExportMapping() { Code = "VE_HT3_Gd", Index = "00021100", JournalCode = "VE", CompteNum = "70700003", CompteLib = "Recette Marchandise à 20%", Description = "Vente : Recette hors taxe sur Marchandise TVA normal (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_HT3_Gd);
            this.VE_TVA0_Gd = new AccountingExportMapping() { Code = "VE_TVA0_Gd", Index = "00024200", JournalCode = "VE", CompteNum = "44571000", CompteLib = "TVA/Recette Marchandise à 0%", Description = "Vente : TVA récoltée sur Marchandise TVA zéro (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_TVA0_Gd);
            this.VE_TVA1_Gd = new AccountingExportMapping() { Code = "VE_TVA1_Gd", Index = "00023200", JournalCode = "VE", CompteNum = "44571001", CompteLib = "TVA/Recette Marchandise à 5,5%", Description = "Vente : TVA récoltée sur Marchandise TVA réduit (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_TVA1_Gd);
            this.VE_TVA2_Gd = new AccountingExportMapping() { Code = "VE_TVA2_Gd", Index = "00022200", JournalCode = "VE", CompteNum = "44571002", CompteLib = "TVA/Recette Marchandise à 10%", Description = "Vente : TVA récoltée sur Marchandise TVA intermédiaire (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_TVA2_Gd);
            this.VE_TVA3_Gd = new AccountingExportMapping() { Code = "VE_TVA3_Gd", Index = "00021200", JournalCode = "VE", CompteNum = "44571003", CompteLib = "TVA/Recette Marchandise à 20%", Description = "Vente : TVA récoltée sur Marchandise TVA normal (vente = débit, remboursement = crédit)" };
            this._List.Add(this.VE_TVA3_Gd);

            // Cash entries reuse the 511 account numbers of the matching sales entries, with
            // journal code CS and shorter labels.
            this.CS_AMEX = new AccountingExportMapping() { Code = "CS_AMEX", Index = "01000000", JournalCode = "CS", CompteNum = "511AMEX", CompteLib = "AMEX", Description = "Caisse : Américan Express (vente = débit, remboursement = crédit)" };
            this._List.Add(this.CS_AMEX);
            this.CS_ESP = new AccountingExportMapping() { Code = "CS_ESP", Index = "01000000", JournalCode = "CS", CompteNum = "511ESP", CompteLib = "ESP", Description = "Caisse : espèce (vente = débit, remboursement = crédit)" };
            this._List.Add(this.CS_ESP);
            this.CS_CB = new AccountingExportMapping() { Code = "CS_CB", Index = "01000000", JournalCode = "CS", CompteNum = "511CB", CompteLib = "CB", Description = "Caisse : carte bancaire (vente = débit, remboursement = crédit)" };
            this._List.Add(this.CS_CB);
            this.CS_CH = new AccountingExportMapping() { Code = "CS_CH", Index = "01000000", JournalCode = "CS", CompteNum = "511CH", CompteLib = "CHQ", Description = "Caisse : chèque (vente = débit, remboursement = crédit)" };
            this._List.Add(this.CS_CH);
            this.CS_CHV = new AccountingExportMapping() { Code = "CS_CHV", Index = "01000000", JournalCode = "CS", CompteNum = "511ANCV", CompteLib = "ANCV", Description = "Caisse : ANCV (vente = débit, remboursement = crédit)" };
            this._List.Add(this.CS_CHV);
            this.CS_TR = new AccountingExportMapping() { Code = "CS_TR", Index = "01000000", JournalCode = "CS", CompteNum = "511TR", CompteLib = "TR", Description = "Caisse : ticket resto (vente = débit, remboursement = crédit)" };
            this._List.Add(this.CS_TR);
            // As in the sales journal, the Code is CS_CB_CRT, not the property name CS_CB_CTR.
            this.CS_CB_CTR = new AccountingExportMapping() { Code = "CS_CB_CRT", Index = "01000000", JournalCode = "CS", CompteNum = "511CB_CRT", CompteLib = "CB CRT", Description = "Caisse : ticket resto électronique (vente = débit, remboursement = crédit)" };
            this._List.Add(this.CS_CB_CTR);
            // Its Code is CS_DIVERS, which is what ComputeCashAccountCode gives for prefix CS and
            // type DIVERS. ComputeClientAccountCode gives VE_DIV for VE, the Code of the sales
            // counterpart.
            this.CS_DIV = new AccountingExportMapping() { Code = "CS_DIVERS", Index = "01000000", JournalCode = "CS", CompteNum = "511DIV", CompteLib = "DIV", Description = "Caisse : règlement divers (vente = débit, remboursement = crédit)" };
            this._List.Add(this.CS_DIV);
            this.CS_VIR = new AccountingExportMapping() { Code = "CS_VIR", Index = "01000000", JournalCode = "CS", CompteNum = "511VIR", CompteLib = "VIR", Description = "Caisse : virement (vente = débit, remboursement = crédit)" };
            this._List.Add(this.CS_VIR);
            // IsInverseValue is set to false here explicitly; the other mappings, apart from
            // CS_CAISSE, leave it at its default.
            this.CS_ECART = new AccountingExportMapping() { Code = "CS_ECART", Index = "01000000", JournalCode = "CS", CompteNum = "511ECART", CompteLib = "ECART", Description = "Caisse : ecart (excédent = débit, perte = crédit)", IsInverseValue = false };
            this._List.Add(this.CS_ECART);
            this.CS_AVOIR = new AccountingExportMapping() { Code = "CS_AVOIR", Index = "01000000", JournalCode = "CS", CompteNum = "511AVOIR", CompteLib = "AVOIR CAISSE", Description = "Caisse : Compte avoir (reçu = débit, émis = crédit)" };
            this._List.Add(this.CS_AVOIR);
            this.CS_BON = new AccountingExportMapping() { Code = "CS_BON", Index = "01000000", JournalCode = "CS", CompteNum = "511CARTE_CDX", CompteLib = "CARTE CADEAUX", Description = "Caisse : Compte Bon Cadeau (reçu = débit, émis = crédit)" };
            this._List.Add(this.CS_BON);
            this.CS_CL = new AccountingExportMapping() { Code = "CS_CL", Index = "01000000", JournalCode = "CS", CompteNum = "511CL", CompteLib = "COMPTE CLIENT", Description = "Caisse : Compte client (mise = débit, règlement = crédit)" };
            this._List.Add(this.CS_CL);
            // From this entry through CS_ESP_AUTO the cash mappings use Index 00000000; CS_SORTIE
            // and CS_CAISSE below use 01000000 again.
            this.CS_AJUST_CL = new AccountingExportMapping() { Code = "CS_AJUST_CL", Index = "00000000", JournalCode = "CS", CompteNum = "511AJ_CPT_CLIENT", CompteLib = "Caisse : AJUSTEMENT COMPTE CLIENT", Description = "Vente : Recette Ajustement Compte client caisse" };
            this._List.Add(this.CS_AJUST_CL);
            this.CS_A_FACTURER = new AccountingExportMapping() { Code = "CS_A_FACTURER", Index = "00000000", JournalCode = "CS", CompteNum = "511_A_FACTURER", CompteLib = "Caisse : A FACTURER", Description = "Vente : Recette ticket à facturer" };
            this._List.Add(this.CS_A_FACTURER);
            this.CS_BON_CADEAU = new AccountingExportMapping() { Code = "CS_BON_CADEAU", Index = "00000000", JournalCode = "CS", CompteNum = "511BON", CompteLib = "BON Cadeau", Description = "Caisse : Recette Bon Cadeau (reçu = débit, émis = crédit)" };
            this._List.Add(this.CS_BON_CADEAU);
            this.CS_BON_FID = new AccountingExportMapping() { Code = "CS_BON_FID", Index = "00000000", JournalCode = "CS", CompteNum = "511BON", CompteLib = "BON Fidelite", Description = "Caisse : Recette Bon Fidelite (reçu = débit, émis = crédit)" };
            this._List.Add(this.CS_BON_FID);
            this.CS_BON_EXT = new AccountingExportMapping() { Code = "CS_BON_EXT", Index = "00000000", JournalCode = "CS", CompteNum = "511BON", CompteLib = "BON externe", Description = "Caisse : Recette Bon Externe (reçu = débit, émis = crédit)" };
            this._List.Add(this.CS_BON_EXT);
            this.CS_CB_LESS = new AccountingExportMapping() { Code = "CS_CB_LESS", Index = "00000000", JournalCode = "CS", CompteNum = "511CB", CompteLib = "CB sans contact", Description = "Caisse : Recette CB sans contact (reçu = débit, émis = crédit)" };
            this._List.Add(this.CS_CB_LESS);
            this.CS_CB_AUTO = new AccountingExportMapping() { Code = "CS_CB_AUTO", Index = "00000000", JournalCode = "CS", CompteNum = "511CB", CompteLib = "CB auto", Description = "Vente : Caisse CB auto (reçu = débit, émis = crédit)" };
            this._List.Add(this.CS_CB_AUTO);
            this.CS_ESP_AUTO = new AccountingExportMapping() { Code = "CS_ESP_AUTO", Index = "00000000", JournalCode = "CS", CompteNum = "511ESP", CompteLib = "ESP auto", Description = "Caisse : Recette ESP auto (reçu = débit, émis = crédit)" };
            this._List.Add(this.CS_ESP_AUTO);
            this.CS_SORTIE = new AccountingExportMapping() { Code = "CS_SORTIE", Index = "01000000", JournalCode = "CS", CompteNum = "511ESP", CompteLib = "ESP", Description = "Caisse : sortie espèce" };
            this._List.Add(this.CS_SORTIE);
            // Account 530CAISSE is used by no other mapping, and this is the only entry built with
            // IsInverseValue true.
            this.CS_CAISSE = new AccountingExportMapping() { Code = "CS_CAISSE", Index = "01000000", JournalCode = "CS", CompteNum = "530CAISSE", CompteLib = "COMPTE CAISSE", Description = "Caisse : Compte caisse", IsInverseValue = true };
            this._List.Add(this.CS_CAISSE);
        }

        /// <summary>
        /// Overwrites the journal code, account number and label of each known mapping from a
        /// SimpleMapping whose Id is the Code, with V0 as JournalCode, V1 as CompteNum and V2 as
        /// CompteLib. This is the layout ToSimpleMappings writes. Index, Description and
        /// IsInverseValue keep the values BuildMappings gave them. A null sequence does nothing, a
        /// null element or null Id throws, and when an Id appears twice the later row wins.
        /// </summary>
        public void Load(IEnumerable<SimpleMapping> mappings)
        {
            if (mappings != null)
            {
                foreach (SimpleMapping m in mappings)
                {
                    // GetByCode never returns null. An unknown Id yields a new mapping that
                    // belongs to neither _List nor a property, so the values written to it are
                    // dropped. An Id of CS_PERTE updates CS_ECART.
                    AccountingExportMapping mm = this.GetByCode(m.Id);
                    if (mm != null)
                    {
                        mm.JournalCode = m.V0;
                        mm.CompteNum = m.V1;
                        mm.CompteLib = m.V2;
                    }
                }
            }
        }

        /// <summary>
        /// Restores the default chart and then, for model 1, empties CompteNum on every CS mapping,
        /// or for model 2 on every VE mapping. Model 0 only restores the defaults, and any other
        /// number leaves the object unchanged. Because it rebuilds the mappings, values set by an
        /// earlier Load are lost, so call Load after Transform if they must survive.
        /// </summary>
        public void Transform(int modelNumber)
        {
            if (modelNumber == 1)
            {
                // A new list is needed because BuildMappings only appends. Reusing the old list
                // would hold each code twice, and GetByCode would stop at the older first copy
                // instead of the rebuilt entry the property now holds.
                this._List = new List<AccountingExportMapping>();
                this.BuildMappings();
                //Journal caisse
                this.CS_AMEX.CompteNum = string.Empty;
                this.CS_AVOIR.CompteNum = string.Empty;
                this.CS_BON.CompteNum = string.Empty;
                // CS_CAISSE is cleared too, so in model 1 no CS entry keeps an account number;
                // journal codes and labels stay as built.
                this.CS_CAISSE.CompteNum = string.Empty;
                this.CS_CB.CompteNum = string.Empty;
                this.CS_CB_CTR.CompteNum = string.Empty;
                this.CS_CH.CompteNum = string.Empty;
                this.CS_CHV.CompteNum = string.Empty;
                this.CS_CL.CompteNum = string.Empty;
                this.CS_DIV.CompteNum = string.Empty;
                this.CS_ESP.CompteNum = string.Empty;
                this.CS_ECART.CompteNum = string.Empty;
                this.CS_SORTIE.CompteNum = string.Empty;
                this.CS_TR.CompteNum = string.Empty;
                this.CS_VIR.CompteNum = string.Empty;
                this.CS_BON_CADEAU.CompteNum = string.Empty;
                this.CS_BON_FID.CompteNum = string.Empty;
                this.CS_BON_EXT.CompteNum = string.Empty;
                this.CS_CB_AUTO.CompteNum = string.Empty;
                this.CS_CB_LESS.CompteNum = string.Empty;
                this.CS_ESP_AUTO.CompteNum = string.Empty;
                this.CS_AJUST_CL.CompteNum = string.Empty;
                this.CS_A_FACTURER.CompteNum = string.Empty;

            }
            else if (modelNumber == 2)
            {
                //Journal Ventes
                this._List = new List<AccountingExportMapping>();
                this.BuildMappings();
                // The clearing below covers all 46 sales entries, including VE_CL_PF and the 24 HT
                // and TVA entries, and leaves the CS accounts at their defaults.
                this.VE_AMEX.CompteNum = string.Empty;
                this.VE_AVOIR.CompteNum = string.Empty;
                this.VE_BON.CompteNum = string.Empty;
                this.VE_CB.CompteNum = string.Empty;
                this.VE_CB_CTR.CompteNum = string.Empty;
                this.VE_CH.CompteNum = string.Empty;
                this.VE_CHV.CompteNum = string.Empty;
                this.VE_CL.CompteNum = string.Empty;
                this.VE_CL_PF.CompteNum = string.Empty;
                this.VE_DIV.CompteNum = string.Empty;
                this.VE_ESP.CompteNum = string.Empty;
                this.VE_HT0_Gd.CompteNum = string.Empty;
                this.VE_HT0_Pdt.CompteNum = string.Empty;
                this.VE_HT0_Svc.CompteNum = string.Empty;
                this.VE_HT1_Gd.CompteNum = string.Empty;
                this.VE_HT1_Pdt.CompteNum = string.Empty;
                this.VE_HT1_Svc.CompteNum = string.Empty;
                this.VE_HT2_Gd.CompteNum = string.Empty;
                this.VE_HT2_Pdt.CompteNum = string.Empty;
                this.VE_HT2_Svc.CompteNum = string.Empty;
                this.VE_HT3_Gd.CompteNum = string.Empty;
                this.VE_HT3_Pdt.CompteNum = string.Empty;
                this.VE_HT3_Svc.CompteNum = string.Empty;
                this.VE_PERTE.CompteNum = string.Empty;
                this.VE_TR.CompteNum = string.Empty;
                this.VE_TVA0_Gd.CompteNum = string.Empty;
                this.VE_TVA0_Pdt.CompteNum = string.Empty;
                this.VE_TVA0_Svc.CompteNum = string.Empty;
                this.VE_TVA1_Gd.CompteNum = string.Empty;
                this.VE_TVA1_Pdt.CompteNum = string.Empty;
                this.VE_TVA1_Svc.CompteNum = string.Empty;
                this.VE_TVA2_Gd.CompteNum = string.Empty;
                this.VE_TVA2_Pdt.CompteNum = string.Empty;
                this.VE_TVA2_Svc.CompteNum = string.Empty;
                this.VE_TVA3_Gd.CompteNum = string.Empty;
                this.VE_TVA3_Pdt.CompteNum = string.Empty;
                this.VE_TVA3_Svc.CompteNum = string.Empty;
                this.VE_VIR.CompteNum = string.Empty;
                this.VE_BON_CADEAU.CompteNum = string.Empty;
                this.VE_BON_FID.CompteNum = string.Empty;
                this.VE_BON_EXT.CompteNum = string.Empty;
                this.VE_CB_AUTO.CompteNum = string.Empty;
                this.VE_CB_LESS.CompteNum = string.Empty;
                this.VE_ESP_AUTO.CompteNum = string.Empty;
                this.VE_AJUST_CL.CompteNum = string.Empty;
                this.VE_A_FACTURER.CompteNum = string.Empty;
            }
            else if (modelNumber == 0)
            {
                //Modèle horeca
                this._List = new List<AccountingExportMapping>();
                // Model 0 keeps every default account number.
                this.BuildMappings();
            }
        }

        /// <summary>
        /// Flattens the list into SimpleMapping rows in BuildMappings order: Id takes Code, V0
        /// JournalCode, V1 CompteNum and V2 CompteLib. Passing the result to Load on a new instance
        /// sets those three values again by code. Account numbers blanked by Transform come out as
        /// empty strings.
        /// </summary>
        public SimpleMapping[] ToSimpleMappings()
        {
            List<SimpleMapping> ss = new List<SimpleMapping>();
            foreach (AccountingExportMapping m in this._List)
            {
                SimpleMapping s = new SimpleMapping() { Id = m.Code, V0 = m.JournalCode, V1 = m.CompteNum, V2 = m.CompteLib };
                ss.Add(s);
            }
            return ss.ToArray();
        }

        /// <summary>
        /// Joins the prefix and payment type with an underscore and turns each space in the type
        /// into an underscore, after renaming CB CLESS to CB LESS. For example, CS and CB CLESS
        /// give CS_CB_LESS, and CS and DIVERS give CS_DIVERS. The comparison is exact and
        /// case-sensitive, and a null payment type throws at Replace.
        /// </summary>
        public string ComputeCashAccountCode(string prefix, string paymentType)
        {
            string s = paymentType;
            // Only the exact string CB CLESS is renamed; any other spelling passes through with
            // only its spaces replaced.
            if (s == "CB CLESS") s = "CB LESS";
            return string.Format("{0}_{1}", prefix, s.Replace(' ', '_'));
        }

        /// <summary>
        /// Works like ComputeCashAccountCode, except that DIVERS becomes DIV. VE and DIVERS give
        /// VE_DIV, which matches the sales entry's Code, whereas the cash variant keeps DIVERS to
        /// fit CS_DIVERS.
        /// </summary>
        public string ComputeClientAccountCode(string prefix, string paymentType)
        {
            string s = paymentType;
            // The paymentType tests are exact, so divers in lower case stays divers and produces a
            // code that GetByCode will not find.
            if (paymentType == "DIVERS") s = "DIV"; else if (paymentType == "CB CLESS") s = "CB LESS";
            return string.Format("{0}_{1}", prefix, s.Replace(' ', '_'));
        }

        /// <summary>
        /// Maps an accounting group name, ignoring case under the current culture, to the suffix
        /// that ends the HT and TVA codes. A null name throws on Equals.
        /// </summary>
        public string GetAccountingGroupCodeSymbol(string accountingGroupCode)
        {
            if (accountingGroupCode.Equals("PRODUIT", StringComparison.CurrentCultureIgnoreCase))
            {
                return "Pdt";
            }
            else if (accountingGroupCode.Equals("SERVICE", StringComparison.CurrentCultureIgnoreCase))
            {
                return "Svc";
            }
            else if (accountingGroupCode.Equals("MARCHANDISE", StringComparison.CurrentCultureIgnoreCase))
            {
                return "Gd";
            }
            // Any other group name falls back to Pdt, so it resolves to the same product codes as
            // PRODUIT.
            return "Pdt";
        }

        /// <summary>
        /// Builds an HT or TVA code from a prefix, a tax slot and a group suffix placed after an
        /// underscore. For example, VE_TVA, D and MARCHANDISE give VE_TVA0_Gd, and VE_HT, B and
        /// SERVICE give VE_HT2_Svc.
        /// </summary>
        public string ComputeCode(string prefix, string taxCode, string accountingGroupCode)
        {
            string s = taxCode;
            // Only the exact letters A, B, C and D are mapped, to 1, 2, 3 and 0. Any other tax
            // code is inserted as given, so a tax code of 2 and a tax code of B both give slot 2.
            if (s == "A") s = "1"; else if (s == "B") s = "2"; else if (s == "C") s = "3"; else if (s == "D") s = "0";
            return string.Format("{0}{1}_{2}", prefix, s, this.GetAccountingGroupCodeSymbol(accountingGroupCode));
        }

        /// <summary>
        /// Returns the first list entry whose Code equals the argument, ignoring case under the
        /// current culture, so ve_cb finds VE_CB. An unknown code gets a new empty mapping instead
        /// of null, so a null test on the result is always false. A null code throws on Equals.
        /// </summary>
        public AccountingExportMapping GetByCode(string code)
        {
            // This check is exact, so cs_perte skips it and, because no entry has that Code, gets
            // an empty mapping.
            if (code == "CS_PERTE") return this.CS_ECART;// Pour compatibilité ascendante
            foreach (AccountingExportMapping m in this._List)
            {
                if (code.Equals(m.Code, StringComparison.CurrentCultureIgnoreCase)) return m;
            }
            // This new object is not added to _List or any property, so changes made to it do not
            // appear in ToSimpleMappings.
            return new AccountingExportMapping();
        }

    }
}
