using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Personne rattachée à un client (rapports).
    /// </summary>
    [DataContract]
    public class Person : BaseObject
    {
    }
}
