/*
 * Ten product types numbered 0 to 9; they are plain values, not bit flags, and Standard (0) is the
 * default.
 */
namespace Brimera.Objects
{
    public enum EProductType
    {
        Standard = 0,
        Composite = 1,
        Complement = 2,
        SetProduct = 3,
        SetContent = 4,
        GiftLine = 5,
        LINKED_SET = 6,
        DISCOUNT_VOUCHER = 7,
        PACKAGE = 8,
        INVOICE = 9
    }
}
