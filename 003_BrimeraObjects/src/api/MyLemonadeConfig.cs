/*
 * Settings object carrying one API key, which is null until set.
 */
namespace Brimera.Objects.api
{
    public class MyLemonadeConfig
    {
        public string ApiKey { get; set; }
    }
}
