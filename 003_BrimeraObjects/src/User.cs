/*
 * Represents an application user with a login, password, roles and a bitfield of application
 * rights, all exposed as data-contract members. Role questions go through HasRole, which treats a
 * system account or an Admin role entry as holding every role except SysAdmin. IsAdmin, IsManager
 * and IsGreater build on HasRole. The access properties from Quit onward each read and write a set
 * of bits in UserApplications. Their getters also answer true for system accounts and admins, so
 * what is stored and what is reported can differ.
 */
using Brimera.ApplicationObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class User : BaseObject
    {
        public static readonly string FilePrefix = "USR_";


        #region Nom du login SysAdmin

        /// <summary>
        /// C'est le login réservé à l'éditeur.
        /// Le compte associé à ce login ne doit jamais être encodé dans un objet transmis au client.
        /// </summary>
        public static readonly string LOGIN_SYSADMIN = "SYSADMIN";

        /// <summary>
        /// C'est le login réservé à l'éditeur.
        /// </summary>
        public static readonly string LOGIN_ADMIN = "ADMIN";

        #endregion

        #region Propriétés

        //NOTE : Brimera : Javascript : Ne pas modifier cette propriété qui provient de Javascript (général et non spécifique à cette classe)
        [DataMember]
        public DateTime xModifiedDate { get; set; }

        private string _Login;
        [DataMember]
        public string Login
        {
            get { return _Login; }
            set
            {
                // Like the other wrapped setters, it stores the value and raises a change
                // notification only when the value differs. Strings compare by content, so
                // assigning an equal string raises nothing.
                if (_Login != value) { _Login = value; NotifyPropertyChanged("Login"); }
            }
        }

        [DataMember]
        public Guid UserId { get; set; }

        private string _AlternateId;
        [DataMember]
        public string AlternateId
        {
            get { return _AlternateId; }
            set { if (_AlternateId != value) { _AlternateId = value; NotifyPropertyChanged("AlternateId"); } }
        }

        private string _Password;
        [DataMember]
        public string Password
        {
            get { return _Password; }
            set { if (_Password != value) { _Password = value; NotifyPropertyChanged("Password"); } }
        }

        private string _Description;
        [DataMember]
        public string Description
        {
            get { return _Description; }
            set { if (_Description != value) { _Description = value; NotifyPropertyChanged("Description"); } }
        }

        private UserOptions _Options;
        [DataMember]
        public UserOptions Options
        {
            get { return _Options; }
            set
            {
                if (_Options != value) { _Options = value; NotifyPropertyChanged("Options"); }
            }
        }

        private string _GroupName;
        [DataMember]
        public string GroupName
        {
            get { return _GroupName; }
            set { if (_GroupName != value) { _GroupName = value; NotifyPropertyChanged("GroupName"); } }
        }

        private string _ImageSource;
        [DataMember]
        public string ImageSource
        {
            get { return _ImageSource; }
            set { if (_ImageSource != value) { _ImageSource = value; NotifyPropertyChanged("ImageSource"); } }
        }

        /// <summary>
        /// Est automatiquement été affecté à TRUE à la création du store
        /// </summary>
        [DataMember]
        public bool IsSystem { get; set; }

        private bool _IsActive;
        [DataMember]
        public bool IsActive
        {
            get { return _IsActive; }
            set { if (_IsActive != value) { _IsActive = value; NotifyPropertyChanged("IsActive"); } }
        }

        /// <summary>
        /// A plain list with no notification. Adding or removing roles, or replacing the list,
        /// raises no change event, even though IsAdmin and every access getter depend on it.
        /// </summary>
        [DataMember]
        public List<string> UserRoles { get; set; }

        [DataMember]
        public DateTime CreateDate { get; set; }
        [DataMember]
        public DateTime ModifiedDate { get; set; }

        /// <summary>
        /// Droits d'accès aux applications. Comporte également d'anciennes propriétés supprimées.
        /// </summary>
        private EUserApplication _UserApplications;
        /// <summary>
        /// Single store behind every access property below. Those setters assign it, so a toggle
        /// that changes bits raises a UserApplications notification before the property's own one.
        /// </summary>
        [DataMember]
        public EUserApplication UserApplications
        {
            get { return _UserApplications; }
            set { if (_UserApplications != value) { _UserApplications = value; NotifyPropertyChanged("UserApplications"); } }
        }

        #endregion

        #region Constructeurs

        public User()
        {
            // HasRole calls Contains on this list for any role other than SysAdmin when IsSystem
            // is false, so the list must not be left null.
            UserRoles = new List<string>();
        }

        #endregion

        #region Autres propriétés

        /// <summary>
        /// Renvoi true si cet utilisateur a les droits administrateur
        /// </summary>
        public bool IsAdmin => HasRole(Role.Admin);

        /// <summary>
        /// Renvoi true si cet utilisateur a les droits manager
        /// </summary>
        public bool IsManager => HasRole(Role.Manager);

        /// <summary>
        /// Template for the access properties that follow. The setter sets or clears the QuitMask
        /// bits. The getter reports true if all those bits are set, or the user is a system
        /// account, or HasRole reports Admin. For a non-system user with roles [Manager] and no
        /// QuitMask bits, Quit reads false; setting it to true stores the bits, and it then reads
        /// true. For an admin, setting it to false clears the bits, yet Quit still reads true.
        /// </summary>
        public bool Quit
        {
            set
            {
                if (value) UserApplications |= EUserApplication.QuitMask;
                else UserApplications &= ~EUserApplication.QuitMask;
                // Raised on every assignment, even when the bits were already in the requested
                // state.
                NotifyPropertyChanged(nameof(Quit));
            }
            get
            {
                // A mask with several bits needs all of them, and a partial match reads false.
                // Clearing uses the complement of the mask, so any bit shared with another mask
                // would be cleared for both.
                return ((UserApplications & EUserApplication.QuitMask) == EUserApplication.QuitMask || IsSystem)
                    || IsAdmin;
            }
        }
        public bool SalesManagement
        {
            set
            {
                if (value) UserApplications |= EUserApplication.SalesManagerMask;
                else UserApplications &= ~EUserApplication.SalesManagerMask;
                NotifyPropertyChanged(nameof(SalesManagement));
            }
            get
            {
                return ((UserApplications & EUserApplication.SalesManagerMask) == EUserApplication.SalesManagerMask || IsSystem)
                    || IsAdmin;
            }
        }

        public bool BusinessManagement
        {
            set
            {
                if (value) UserApplications |= EUserApplication.BusinessPanelMask;
                else UserApplications &= ~EUserApplication.BusinessPanelMask;
                NotifyPropertyChanged(nameof(BusinessManagement));
            }
            get
            {
                return ((UserApplications & EUserApplication.BusinessPanelMask) == EUserApplication.BusinessPanelMask || IsSystem)
                    || IsAdmin;
            }
        }

        public bool CashCounter
        {
            set
            {
                if (value) UserApplications |= EUserApplication.CashCounterMask;
                else UserApplications &= ~EUserApplication.CashCounterMask;
                NotifyPropertyChanged(nameof(CashCounter));
            }
            get
            {
                return ((UserApplications & EUserApplication.CashCounterMask ) == EUserApplication.CashCounterMask || IsSystem)
                    || IsAdmin;
            }
        }

        /// <summary>
        /// Same pattern as Quit, using the EUserApplication.Calc value itself as its mask.
        /// </summary>
        public bool Calc
        {
            set
            {
                if (value) UserApplications |= EUserApplication.Calc;
                else UserApplications &= ~EUserApplication.Calc;
                NotifyPropertyChanged(nameof(Calc));
            }
            get
            {
                return ((UserApplications & EUserApplication.Calc) == EUserApplication.Calc || IsSystem)
                    || IsAdmin;
            }
        }
        public bool CashDrawer
        {
            set
            {
                if (value) UserApplications |= EUserApplication.CashDrawerMask;
                else UserApplications &= ~EUserApplication.CashDrawerMask;
                NotifyPropertyChanged(nameof(CashDrawer));
            }
            get
            {
                return ((UserApplications & EUserApplication.CashDrawerMask) == EUserApplication.CashDrawerMask || IsSystem)
                    || IsAdmin;
            }
        }

        public bool EndOfServiceManagement
        {
            set
            {
                if (value) UserApplications |= EUserApplication.EndOfServiceManagementMask;
                else UserApplications &= ~EUserApplication.EndOfServiceManagementMask;
                NotifyPropertyChanged(nameof(EndOfServiceManagement));
            }
            get
            {
                return ((UserApplications & EUserApplication.EndOfServiceManagementMask) == EUserApplication.EndOfServiceManagementMask || IsSystem)
                    || IsAdmin;
            }
        }


        public bool LogManagement
        {
            set
            {
                if (value) UserApplications |= EUserApplication.LogManagerMask;
                else UserApplications &= ~EUserApplication.LogManagerMask;
                NotifyPropertyChanged(nameof(LogManagement));
            }
            get
            {
                return ((UserApplications & EUserApplication.LogManagerMask) == EUserApplication.LogManagerMask || IsSystem)
                    || IsAdmin;
            }
        }

        /// <summary>
        /// Same pattern as Quit. It differs from IgnoreOutOfStockAction further down, whose getter
        /// ignores the system and admin overrides.
        /// </summary>
        public bool StockManagement
        {
            set
            {
                if (value) UserApplications |= EUserApplication.StockManagementMask;
                else UserApplications &= ~EUserApplication.StockManagementMask;
                NotifyPropertyChanged(nameof(StockManagement));
            }
            get
            {
                return ((UserApplications & EUserApplication.StockManagementMask) == EUserApplication.StockManagementMask || IsSystem)
                    || IsAdmin;
            }
        }

        /// <summary>
        /// Unlike the other access properties, this one is a data member, and its getter has no
        /// IsSystem or admin override, so it reports exactly the stored bits. Its setter writes
        /// into UserApplications, so when both members are read back from serialized data,
        /// whichever is applied last decides this bit.
        /// </summary>
        [DataMember]
        public bool IgnoreOutOfStockAction
        {
            get { return (UserApplications & EUserApplication.IgnoreOutOfStockActionMask) == EUserApplication.IgnoreOutOfStockActionMask; }
            set
            {
                if (value) UserApplications |= EUserApplication.IgnoreOutOfStockActionMask;
                else UserApplications &= ~EUserApplication.IgnoreOutOfStockActionMask;
                NotifyPropertyChanged(nameof(IgnoreOutOfStockAction));
            }
        }

        public bool UserManagement
        {
            set
            {
                if (value) UserApplications |= EUserApplication.UserManagerMask;
                else UserApplications &= ~EUserApplication.UserManagerMask;
                NotifyPropertyChanged(nameof(UserManagement));
            }
            get
            {
                return ((UserApplications & EUserApplication.UserManagerMask) == EUserApplication.UserManagerMask || IsSystem)
                    || IsAdmin;
            }
        }
        public bool ProductManagement
        {
            set
            {
                if (value) UserApplications |= EUserApplication.ProductManagerMask;
                else UserApplications &= ~EUserApplication.ProductManagerMask;
                NotifyPropertyChanged(nameof(ProductManagement));
            }
            get
            {
                return ((UserApplications & EUserApplication.ProductManagerMask ) == EUserApplication.ProductManagerMask || IsSystem)
                    || IsAdmin;
            }
        }
        /// <summary>
        /// Same pattern as Quit. A system account or admin reads true here whatever bits are
        /// stored.
        /// </summary>
        public bool TechAdmin
        {
            set
            {
                if (value) UserApplications |= EUserApplication.TechAdmin;
                else UserApplications &= ~EUserApplication.TechAdmin;
                NotifyPropertyChanged(nameof(TechAdmin));
            }
            get
            {
                return ((UserApplications & EUserApplication.TechAdmin) == EUserApplication.TechAdmin || IsSystem)
                    || IsAdmin;
            }
        }

        /// <summary>
        /// Tester si la session de l'utilisateur a les droits de modifier un utilisateur
        /// </summary>
        public bool IsGreater(User selectedUser)
        {
            // Checks the target's highest recognised role first and requires the caller to rank
            // above it, except that an Admin caller may edit Admin targets. Director targets need
            // an Admin caller. A system caller passes every target, and a target with no matching
            // role fails for any other caller. HasRole answers true for any role when Admin is
            // listed, so an admin target always lands in the first branch. For example, a Manager
            // caller passes a PowerUser target but fails a Manager target, which needs Admin or
            // Director.
            if (IsSystem) return true;
            else if (selectedUser.HasRole(Role.Admin)) return HasRole(Role.Admin);
            else if (selectedUser.HasRole(Role.Director)) return HasRole(Role.Admin);
            else if (selectedUser.HasRole(Role.Manager)) return (HasRole(Role.Admin) || HasRole(Role.Director));
            else if (selectedUser.HasRole(Role.PowerUser)) return (HasRole(Role.Admin) || HasRole(Role.Director) || HasRole(Role.Manager));
            else if (selectedUser.HasRole(Role.User)) return (HasRole(Role.Admin) || HasRole(Role.Director) || HasRole(Role.Manager) || HasRole(Role.PowerUser));
            else return false;
        }

        public bool HasRole(string roleId)
        {
            // SysAdmin depends only on IsSystem, and an Admin entry in UserRoles does not grant
            // it. Any other role is held when the user is a system account, lists the role, or
            // lists Admin. So a user with roles [Admin] answers true for Manager, Director or
            // User.
            if (roleId == Role.SysAdmin)
                return IsSystem;
            else
                return IsSystem || UserRoles.Contains(roleId) || UserRoles.Contains(Role.Admin);
        }

        #endregion
    }
}
