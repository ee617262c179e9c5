/*
 * A serializable role record: RoleId, Name and Description are DataMembers. The seven role names
 * are static readonly strings, which DataContract serialization skips and which cannot be
 * reassigned once the type is initialized.
 */
using System.Runtime.Serialization;

namespace Brimera.ApplicationObjects
{
    [DataContract]
    internal class Role
    {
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
