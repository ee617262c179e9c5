/*
 * User record with a numeric id, e-mail, role and back-office settings as text.
 */
namespace Brimera.Objects.api.DTO
{
    public class UserInfos
    {
        public long Id { get; set; }
        public string EMail { get; set; }
        public string Role { get; set; }
        public string BackOfficeSettings { get; set; }
    }
}
