/*
 * Integer status codes for cash fund items: 0 archived, 1 active, 2 overridden.
 */
namespace Brimera.Objects
{
    public class CashFundItemStatus
    {
        public const int Archived = 0;
        public const int Active = 1;
        public const int Overrided = 2;
    }
}
