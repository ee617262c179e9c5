namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Navigation data of the pending orders dialog (PendingSalesOrdersDialogViewModel): whether a
    /// new order may be asked for and whether the floor plan is offered.
    /// </summary>
    public class PendingSalesOrdersDialogConfig
    {
        public bool IsNewEnabled { get; set; }

        public bool IsMapEnabled { get; set; }
    }
}
