using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Fonds de caisse (rapport).
    /// </summary>
    [DataContract]
    public class CashFund : BaseObject
    {
    }
}
