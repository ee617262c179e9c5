namespace Brimera.Objects
{
    /// <summary>
    /// Codes of the events a terminal records on an order (PosMachineEvent.OperationCode holds the Id),
    /// exposed as shared static instances.
    /// </summary>
    public class PosMachineEventCode
    {
        public static readonly PosMachineEventCode Evt323_CancelSalesLine = new PosMachineEventCode { Id = 323, Name = "ANNULATION LIGNE" };
        public static readonly PosMachineEventCode Evt325_CancelSalesLineAfterOrder = new PosMachineEventCode { Id = 325, Name = "ANNULATION LIGNE APRES ENVOI" };
        public static readonly PosMachineEventCode Evt326_ReturnSalesLineAfterNote = new PosMachineEventCode { Id = 326, Name = "RETOUR LIGNE APRES NOTE" };

        public int Id { get; private set; }

        public string Name { get; private set; }
    }
}
