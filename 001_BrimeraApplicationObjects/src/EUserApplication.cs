/*
 * User rights as flag bits. Each *Mask name is an alias for one right's bit, except LogManagerMask
 * and IgnoreOutOfStockActionMask, which own their bits, and Calc and TechAdmin, which have no
 * mask.
 */
using System;

namespace Brimera.ApplicationObjects
{
    /// <summary>
    /// Droits applicatifs d'un utilisateur, combinés par OU binaire (User.UserApplications).
    /// Chaque *Mask vaut le bit de l'application du même nom.
    /// </summary>
    [Flags]
    public enum EUserApplication
    {
        Null = 0,
        Quit = 1 << 0,
        QuitMask = Quit,
        SalesManagement = 1 << 1,
        SalesManagerMask = SalesManagement,
        BusinessManagement = 1 << 2,
        BusinessPanelMask = BusinessManagement,
        CashCounter = 1 << 3,
        CashCounterMask = CashCounter,
        Calc = 1 << 4,
        CashDrawer = 1 << 5,
        CashDrawerMask = CashDrawer,
        EndOfServiceManagement = 1 << 6,
        EndOfServiceManagementMask = EndOfServiceManagement,
        LogManagerMask = 1 << 7,
        StockManagement = 1 << 8,
        StockManagementMask = StockManagement,
        IgnoreOutOfStockActionMask = 1 << 9,
        UserManagement = 1 << 10,
        UserManagerMask = UserManagement,
        ProductManagement = 1 << 11,
        ProductManagerMask = ProductManagement,
        TechAdmin = 1 << 12,
        /// <summary>
        /// ALL combines the 13 bits 0 to 12, so it equals 8191 (2^13 - 1); a new right must be
        /// added here or ALL will not include it.
        /// </summary>
        ALL = Quit | SalesManagement | BusinessManagement | CashCounter | Calc | CashDrawer | EndOfServiceManagement
            | LogManagerMask | StockManagement | IgnoreOutOfStockActionMask | UserManagement | ProductManagement | TechAdmin
    }
}
