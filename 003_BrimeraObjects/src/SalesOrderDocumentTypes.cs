/*
 * String constants naming sales order document, bill and duplicate types, plus a holder pairing an
 * order with a command string. Values compare as text, so SalesOrderDuplicataTypes.Receipt equals
 * SalesOrderDocumentTypes.Ticket and Bill equals SalesOrderBillDocumentTypes.Facture; a value
 * alone does not tell which set it came from.
 */
namespace Brimera.Objects
{
    using System;

    public class SalesOrderDocumentTypes
    {
        public const String Ticket = "Ticket";
        public const String Transaction = "Transaction";
        public const String FactureClient = "Facture client";
        public const String FactureRegroupement = "Facture regroupement";
        public const String TransactionInit = "Transaction init";
        public const String Perte = "Perte";
        public const String CommandeFournisseur = "Commande fournisseur";
        public const String ReceptionFournisseur = "Réception fournisseur";
        public const String Note = "Note";
        public const String Cart = "Panier";
        public const String Inventaire = "Inventaire";
    }

    public class SalesOrderBillDocumentTypes
    {
        public const String Facture = "Facture";
    }

    public class SalesOrderDuplicataTypes
    {
        public const String Receipt = "Ticket";
        public const String Bill = "Facture";
        public const String Proof = "Justif";
        public const String Payment = "Reglement";
    }

    public class SalesOrderEscPosCommands
    {
        public SalesOrder SalesOrder { get; set; }
        public String EscPosCommands { get; set; }
    }
}
