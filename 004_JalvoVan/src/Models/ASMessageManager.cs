/*
 * Builds messages for another POS machine and posts them through IOrderService: a
 * send-to-preparation order, a request for an order, or an advanced note print. Each public method
 * fills a content object and serialises it with ToString into Message.Content. It then hands an
 * action name and target machine to PostNewMessageAsync, which stamps the id, server time, source
 * and status through NewMessage. All three use the "OnlyOnce" type and leave the target user null.
 */
using System;
using System.Threading.Tasks;
using Brimera.ApplicationObjects;
using Brimera.Objects;
using JalvoVan.Services;
using JalvoVan.ViewModels.Base;

namespace JalvoVan.Models
{
    public static class ASMessageManager
    {
        private static IOrderService _OrderService;

        #region Constructors

        static ASMessageManager()
        {
            _OrderService = ViewModelLocator.Resolve<IOrderService>();
        }
        #endregion


        /// <summary>
        /// Returns the posting task unawaited. The caller chooses targetSendStatus, whereas
        /// PostRequestSalesOrderMessageAsync fixes it.
        /// </summary>
        public static Task<Brimera.Objects.Message> PostSendToPreparationMessage(Guid salesOrderId, int? levelToSend, string profilId, ESendStatus targetSendStatus, 
                                                                                EPrintLocation printLocations, string sourceUserLogin, string sourcePosMachineName, string targetPosMachineName)
        {
            SendToPreparationContent mcon = new SendToPreparationContent();
            mcon.SalesOrderId = salesOrderId;
            mcon.LevelToSend = levelToSend;
            mcon.PrintLocations = printLocations;
            mcon.TargetSendStatus = targetSendStatus;
            mcon.UserLogin = sourceUserLogin;
            mcon.PosMachineName = sourcePosMachineName;
            mcon.ProfilId = profilId;

            return PostNewMessageAsync("SendToPreparation", mcon.ToString(), 
                targetPosMachineName, null, "OnlyOnce");
        }

        public static Task<Brimera.Objects.Message> PostRequestSalesOrderMessageAsync(Guid salesOrderId, int? levelToRequest, EPrintLocation printLocations,
                                                                                 string profilId, string sourceUserLogin, string sourcePosMachineName,
                                                                                 string targetPosMachineName)
        {
            SendToPreparationContent mcon = new SendToPreparationContent();
            mcon.SalesOrderId = salesOrderId;
            mcon.LevelToSend = levelToRequest;
            mcon.PrintLocations = printLocations;
            // Uses the same SendToPreparation action and content type as
            // PostSendToPreparationMessage; only the forced Requested status distinguishes the
            // two.
            mcon.TargetSendStatus = ESendStatus.Requested;
            mcon.UserLogin = sourceUserLogin;
            mcon.PosMachineName = sourcePosMachineName;
            mcon.ProfilId = profilId;

            return PostNewMessageAsync("SendToPreparation", mcon.ToString(),
                targetPosMachineName, null, "OnlyOnce");
        }

        /// <summary>
        /// Targets a shared printer by id instead of print locations. Its content carries no user
        /// or machine fields, so source identity travels only on the message itself.
        /// </summary>
        public static Task<Brimera.Objects.Message> PostPrintNoteSalesOrderMessageAsync(Guid salesOrderId, string profilId, string sharedPrinterId,
                                                                                  string targetPosMachineName)
        {
            PrintNoteAdvancedContent mcon = new PrintNoteAdvancedContent();
            mcon.SalesOrderId = salesOrderId;
            mcon.SharedPrinterId = sharedPrinterId;
            mcon.ProfilId = profilId;

            return PostNewMessageAsync("PrintNoteAdvanced", mcon.ToString(),
                targetPosMachineName, null, "OnlyOnce");
        }


        #region Private methods

        /// <summary>
        /// Always passes a null tag, so the public methods never set Message.Tag.
        /// </summary>
        private static Task<Brimera.Objects.Message> PostNewMessageAsync(string action, string content, string targetPosMachine, string targetUserLogin,
                                                                  string type)
        {
            Brimera.Objects.Message mess = NewMessage(action, content, targetPosMachine, targetUserLogin, type, null);
            return _OrderService.PostMessageAsync(mess);
        }

        private static Brimera.Objects.Message NewMessage(string action, string content, string targetPosMachine, string targetUserLogin,
                                                         string type, object tag)
        {
            Brimera.Objects.Message mess = new Brimera.Objects.Message();
            mess.MessageId = Guid.NewGuid();
            mess.Action = action;
            mess.Content = content;
            // Creation time comes from SystemConfig.ServerDateTimeNow, not the device clock, and
            // each message gets a new Guid.
            mess.CreateDate = SystemConfig.ServerDateTimeNow;
            mess.SourcePosMachine = ASPosMachineManager.GetCurrentPosMachineName();
            // The source login stays null when ASUserManager.CurrentUser is null, instead of
            // throwing.
            mess.SourceUserLogin = ASUserManager.CurrentUser == null ? null : ASUserManager.CurrentUser.Login;
            mess.Status = MessageStatus.New;
            mess.TargetPosMachine = targetPosMachine;
            mess.TargetUserLogin = targetUserLogin;
            mess.Type = type;
            mess.Tag = tag;
            return mess;
        }
        #endregion
    }
}
