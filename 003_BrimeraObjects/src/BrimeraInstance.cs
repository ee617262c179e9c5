using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Instance (base de données) gérée par le poste, listée dans InstancesData.
    /// </summary>
    [DataContract]
    public class BrimeraInstance : BaseObject
    {
    }
}
