/*
 * Declares product event kinds, with zero as Unknow, and cart behaviour bit flags that combine,
 * such as SetOnHold | ViewOnly.
 */
using System;

namespace Brimera.Dtos
{
    public enum ProductEventType
    {
        Unknow = 0,
        Price = 1,
        Availability = 2,
        Stock = 3,
    }

    [Flags]
    public enum ECartBehaviourFlags
    {
        None = 0,
        SetOnHold = 1 << 0,
        ViewOnly = 1 << 1,
    }
}
