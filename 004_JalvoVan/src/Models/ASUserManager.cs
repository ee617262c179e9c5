/*
 * Exposes the application's current user and filters the reference user list. System users are
 * always excluded from both lists. Inactive users are excluded unless requested, and the sellers
 * list also drops users without the CanSale option.
 */
using Brimera.Objects;
using System.Collections.Generic;

namespace JalvoVan.Models
{
    public class ASUserManager
    {
        public static User CurrentUser {
            get {
                return Appx.Instance.CurrentUser;
            }
            set {
                Appx.Instance.CurrentUser = value;
            }
        }

        public static string GetCurrentUserLogin() {
            if (Appx.Instance.CurrentUser == null) {
                // With nobody logged in, "System" is returned; RePrintReceiptAsync and
                // ClosedSalesOrderReportPrintAsync send this value as the user login.
                return "System";
            }
            else return Appx.Instance.CurrentUser.Login;
        }

        public static IEnumerable<User> GetUsers(bool includeDeactivated) {
            var result = new List<User>();
            foreach(var u in Appx.Instance.Ref.Users) {
                if (!includeDeactivated && !u.IsActive) {
                    continue;
                }
                // System users are skipped even when includeDeactivated is true.
                if (u.IsSystem) {
                    continue;
                }
                result.Add(u);
            }
            return result;
        }

        public static IEnumerable<User> GetCanSaleUsers() {
            var result = new List<User>();
            foreach(var u in Appx.Instance.Ref.Users) {
                if (!u.IsActive) {
                    continue;
                }
                if (u.IsSystem) {
                    continue;
                }
                // The CanSale option is read on every active, non-system user.
                if (!u.Options.CanSale) {
                    continue;
                }
                result.Add(u);
            }
            return result;
        }

        public static bool IsValid(User user, string password) {
            if (user != null) {
                if (string.IsNullOrEmpty(user.Password)) return true;
                else return user.Password == password;
            } else {
                // A null user is always rejected.
                return false;
            }
        }
    }
}
