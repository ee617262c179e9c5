/*
 * Named result codes: 1 marks success and the negative values mark failures. InvalidParameters
 * alone is held as a string, not an int.
 */
namespace Brimera.Objects
{
    public class CashDroResponseCodes
    {
        public const int Ok = 1;
        public const int AuthFailed = -1;
        public const int OperationNotFound = -2;
        public const int WrongAmount = -3;
        public const int Unauthorized = -4;
        public const string InvalidParameters = "-99";
    }
}
