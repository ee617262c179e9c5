/*
 * Login request with user and password; the response returns the login, an access token and a
 * numeric expiry.
 */
namespace Brimera.Objects.api.DTO
{
    public class LoginRequest
    {
        public string User { get; set; }
        public string Password { get; set; }
    }

    public class LoginResponse
    {
        public string Login { get; set; }
        public string AccessToken { get; set; }
        public long ExpiresIn { get; set; }
    }
}
