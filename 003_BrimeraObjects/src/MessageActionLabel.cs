/*
 * French display labels for part of the message actions. GetFromAction maps an action string to
 * its label and falls back to the action text itself.
 */
namespace Brimera.Objects
{
    public class MessageActionLabel
    {
        public const string SendToPreparation = "ENVOI EN PRÉPARATION";
        public const string AlertMessage = "MESSAGE D'ALERTE";
        public const string PrintNote = "IMPRESSION NOTE";
        public const string PrintPos = "IMPRESSION";

        /// <summary>
        /// SimpleMessage and SoundMessage share the same text, so a label cannot be turned back
        /// into one unique action.
        /// </summary>
        public const string SimpleMessage = "AFFICHER MESSAGE";
        public const string SoundMessage = "AFFICHER MESSAGE";

        public const string CustomerDisplay_Ordering = "AFFICHER COMMANDE";
        public const string CustomerDisplay_Welcome = "AFFICHER BIENVENUE";
        public const string CustomerDisplay_MoneyBack = "AFFICHER RENDU MONNAIE";

        public const string CallingUser = "APPELER SERVEUR";

        public const string UpdateLicence = "MISE A JOUR LICENCE";
        public const string SendMultiCashDrawerReportByMail = "ENVOI RAPPORT MENSUEL PAR MAIL";

        /// <summary>
        /// Tests the action against each known constant in order with case-sensitive equality and
        /// returns the label of the first match. PrintNoteAdvanced reuses the PrintNote label, and
        /// PrintPosAdvanced returns "IMPRESSION TICKET", which is not one of the constants above.
        /// Any other value comes back unchanged, e.g. "CheckPurge" returns "CheckPurge", and null
        /// returns null.
        /// </summary>
        public static string GetFromAction(string messageAction)
        {
            if (messageAction == MessageAction.SimpleMessage) return MessageActionLabel.SimpleMessage;
            else if (messageAction == MessageAction.AlertMessage) return MessageActionLabel.AlertMessage;

            else if (messageAction == MessageAction.SendToPreparation) return MessageActionLabel.SendToPreparation;

            else if (messageAction == MessageAction.PrintNote) return MessageActionLabel.PrintNote;
            else if (messageAction == MessageAction.PrintPos) return MessageActionLabel.PrintPos;


            else if (messageAction == MessageAction.SoundMessage) return MessageActionLabel.SoundMessage;

            else if (messageAction == MessageAction.CustomerDisplay_Ordering) return MessageActionLabel.CustomerDisplay_Ordering;
            else if (messageAction == MessageAction.CustomerDisplay_Welcome) return MessageActionLabel.CustomerDisplay_Welcome;
            else if (messageAction == MessageAction.CustomerDisplay_MoneyBack) return MessageActionLabel.CustomerDisplay_MoneyBack;

            else if (messageAction == MessageAction.CallingUser) return MessageActionLabel.CallingUser;

            else if (messageAction == MessageAction.UpdateLicence) return MessageActionLabel.UpdateLicence;
            else if (messageAction == MessageAction.SendMultiCashDrawerReportByMail) return MessageActionLabel.SendMultiCashDrawerReportByMail;

            else if (messageAction == MessageAction.PrintNoteAdvanced) return MessageActionLabel.PrintNote;
            else if (messageAction == MessageAction.PrintPosAdvanced) return "IMPRESSION TICKET";

            #region Fallback
            else return messageAction;
            #endregion
        }
    }
}
