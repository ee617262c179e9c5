/*
 * Holds two compile-time string constants, a user name and a password.
 */
namespace JalvoVan.Services.Infra
{
    public static class MobConstants
    {
        public const string Username = "CarrePOSMobileXF4";
        public const string Password = "YOUR_PASSWORD";
    }
}
