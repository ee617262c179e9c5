/*
 * Validity values for six message actions, all 15, with GetFromAction returning the value for a
 * given action string.
 */
namespace Brimera.Objects
{
    public class MessageActionValidity
    {
        public const int SimpleMessage = 15;

        public const int SoundMessage = 15;

        public const int CustomerDisplay_Ordering = 15;
        public const int CustomerDisplay_Welcome = 15;
        public const int CustomerDisplay_MoneyBack = 15;

        public const int CallingUser = 15;

        public static double GetFromAction(string messageAction)
        {
            // The int constants are widened to double. Any action not listed, including null,
            // gives 0: "AlertMessage" returns 0, while "CallingUser" returns 15.
            if (messageAction == MessageAction.SimpleMessage) return MessageActionValidity.SimpleMessage;

            else if (messageAction == MessageAction.SoundMessage) return MessageActionValidity.SoundMessage;

            else if (messageAction == MessageAction.CustomerDisplay_Ordering) return MessageActionValidity.CustomerDisplay_Ordering;
            else if (messageAction == MessageAction.CustomerDisplay_Welcome) return MessageActionValidity.CustomerDisplay_Welcome;
            else if (messageAction == MessageAction.CustomerDisplay_MoneyBack) return MessageActionValidity.CustomerDisplay_MoneyBack;

            else if (messageAction == MessageAction.CallingUser) return MessageActionValidity.CallingUser;

            else return 0;
        }
    }
}
