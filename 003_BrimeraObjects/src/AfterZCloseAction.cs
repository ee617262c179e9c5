/*
 * Closed set of the six actions that can follow a Z closing, from going back to restarting the
 * machine. Each action pairs a stored EndOfServiceOptions code with its label, and GetByAction
 * turns a stored code back into its shared instance.
 */
using System.Collections.Generic;

namespace Brimera.Objects
{
    /// <summary>
    /// Action après la clôture Z (codes EndOfServiceOptions.ActionAfterClose_*). Un code inconnu
    /// ou null donne null.
    /// </summary>
    public class AfterZCloseAction
    {
        public static readonly AfterZCloseAction GoBackward = new AfterZCloseAction { Action = EndOfServiceOptions.ActionAfterClose_GoBackward, Name = "RETOUR" };
        public static readonly AfterZCloseAction Disconnect = new AfterZCloseAction { Action = EndOfServiceOptions.ActionAfterClose_Disconnect, Name = "DECONNEXION" };
        public static readonly AfterZCloseAction Shutdown = new AfterZCloseAction { Action = EndOfServiceOptions.ActionAfterClose_Shutdown, Name = "ARRET DU POSTE" };
        public static readonly AfterZCloseAction CloseExe = new AfterZCloseAction { Action = EndOfServiceOptions.ActionAfterClose_CloseExe, Name = "FERMER L'APPLICATION" };
        public static readonly AfterZCloseAction RestartExe = new AfterZCloseAction { Action = EndOfServiceOptions.ActionAfterClose_RestartExe, Name = "REDEMARRER L'APPLICATION" };
        public static readonly AfterZCloseAction Restart = new AfterZCloseAction { Action = EndOfServiceOptions.ActionAfterClose_Restart, Name = "REDEMARRER LE POSTE" };

        public static IEnumerable<AfterZCloseAction> AfterZCloseActions
        {
            // Returns a new array on each read, in the order the choices are listed; replacing its
            // elements does not affect later reads.
            get { return new[] { GoBackward, Disconnect, Shutdown, CloseExe, RestartExe, Restart }; }
        }

        /// <summary>
        /// Scans the list in order and returns the first action whose code is exactly equal, with
        /// case significant; when no code matches it returns null, and callers must handle that.
        /// </summary>
        public static AfterZCloseAction GetByAction(string action)
        {
            foreach (var a in AfterZCloseActions)
                if (a.Action == action)
                    return a;
            return null;
        }

        public string Action { get; set; }
        public string Name { get; set; }
    }
}
