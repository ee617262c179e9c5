/*
 * Creates a PosMachineEvent stamped with the event code's Id as text, the server clock and the
 * current POS machine name. It then appends the event to the order instance looked up by
 * SalesOrderId, rather than to the salesOrder argument itself, and returns it.
 */
using Brimera.Objects;
using Brimera.ApplicationObjects;

namespace JalvoVan.Models
{
    public static class PosMachineEventHelper
    {

        public static PosMachineEvent WritePosMachineEvent(PosMachineEventCode posMachineEventCode, string contextualData, string overridedUserLogin, SalesOrder salesOrder)
        {

            PosMachineEvent posMachineEvent = new PosMachineEvent();
            
            posMachineEvent.OperationCode = posMachineEventCode.Id.ToString();
            posMachineEvent.OperationDate = SystemConfig.ServerDateTimeNow;
            posMachineEvent.PosMachineName = ASPosMachineManager.GetCurrentPosMachineName();
            // A null or empty login falls back to the fixed user "System".
            if (string.IsNullOrEmpty(overridedUserLogin))
                posMachineEvent.UserLogin = "System";
            else
                posMachineEvent.UserLogin = overridedUserLogin;
            posMachineEvent.ContextualData = contextualData;

            Appx.Instance.Op.SalesOrders.GetInstance(salesOrder.SalesOrderId).PosMachineEvents.Add(posMachineEvent);

            return posMachineEvent;

        }

    }

}
