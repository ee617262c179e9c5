namespace Brimera.Objects
{
    /// <summary>
    /// En-tête d'un niveau (suite) dans la liste des lignes.
    /// </summary>
    public class SalesOrderDetailLevel : BaseObject
    {
        public int Level { get; set; }
    }
}
