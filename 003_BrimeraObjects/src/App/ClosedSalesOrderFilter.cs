using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Filter of the closed orders asked from the server (list, payments, report). No criterion
    /// is set by the code yet: an empty filter asks for every closed order.
    /// </summary>
    [DataContract]
    public class ClosedSalesOrderFilter : BaseObject
    {
    }
}
