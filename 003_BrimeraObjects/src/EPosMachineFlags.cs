/*
 * Machine flags combined bitwise; IsSuspended is bit 0 (value 1), and None clears every flag.
 */
using System;

namespace Brimera.Objects
{
    [Flags]
    public enum EPosMachineFlags
    {
        None = 0,
        IsSuspended = 1 << 0
    }
}
