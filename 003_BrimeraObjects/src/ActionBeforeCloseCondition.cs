/*
 * Closed set of the three choices for what closing does when orders are still pending. Each choice
 * pairs a stored EndOfServiceOptions code with the label shown to the user, and GetByCondition
 * maps a stored code back to its shared instance.
 */
using System.Collections.Generic;

namespace Brimera.Objects
{
    /// <summary>
    /// Conduite à tenir avant la clôture quand des commandes sont en cours
    /// (codes EndOfServiceOptions.ActionBeforeClose_*). Un code inconnu ou null donne null.
    /// </summary>
    public class ActionBeforeCloseCondition
    {
        public static readonly ActionBeforeCloseCondition WarnPendingSalesOrders = new ActionBeforeCloseCondition { Condition = EndOfServiceOptions.ActionBeforeClose_WarnPendingSalesOrders, Name = "AVERTIR DES COMMANDES EN COURS" };
        public static readonly ActionBeforeCloseCondition IgnorePendingSalesOrders = new ActionBeforeCloseCondition { Condition = EndOfServiceOptions.ActionBeforeClose_IgnorePendingSalesOrders, Name = "IGNORER LES COMMANDES EN COURS" };
        public static readonly ActionBeforeCloseCondition ErrorPendingSalesOrders = new ActionBeforeCloseCondition { Condition = EndOfServiceOptions.ActionBeforeClose_ErrorPendingSalesOrders, Name = "REFUSER S'IL Y A DES COMMANDES EN COURS" };

        public static IEnumerable<ActionBeforeCloseCondition> ActionBeforeCloseConditions
        {
            // Builds a new array on each read, in display order; replacing its elements does not
            // change what later reads return.
            get { return new[] { WarnPendingSalesOrders, IgnorePendingSalesOrders, ErrorPendingSalesOrders }; }
        }

        /// <summary>
        /// Compares codes by exact, case-sensitive string equality and returns the first match in
        /// list order; an unmatched code returns null, so callers must check for it.
        /// </summary>
        public static ActionBeforeCloseCondition GetByCondition(string condition)
        {
            foreach (var c in ActionBeforeCloseConditions)
                if (c.Condition == condition)
                    return c;
            return null;
        }

        public string Condition { get; set; }
        public string Name { get; set; }
    }
}
