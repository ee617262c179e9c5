using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Adresse (adresse principale d'un établissement ou d'un client dans les rapports).
    /// </summary>
    [DataContract]
    public class Address : BaseObject
    {
    }
}
