/*
 * A [Flags] set whose only named value is None (0), meaning no flag set.
 */
using System;

namespace Brimera.Objects
{
    [Flags]
    public enum ETransferConfigDataFlag
    {
        None = 0
    }
}
