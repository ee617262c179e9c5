using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Ligne de rapport des produits planifiés.
    /// </summary>
    [DataContract]
    public class PlanifiedProductLine : BaseObject
    {
    }
}
