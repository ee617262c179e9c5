/*
 * Describes a role by identifier, name and description, and holds a fixed set of role names as
 * static strings that belong to the type.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class Role
    {
        // Static variables
        public static readonly string SysAdmin = "SysAdmin";
        public static readonly string Admin = "Admin";
        public static readonly string Director = "Director";
        public static readonly string Manager = "Manager";
        public static readonly string UserManager = "UserManager";
        public static readonly string PowerUser = "PowerUser";
        public static readonly string User = "User";


        [DataMember]
        public string RoleId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
