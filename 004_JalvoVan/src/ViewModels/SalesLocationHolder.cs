using Brimera.Objects;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// One sales location (room) offered by the map dialogs; its tile is tapped to show the room's
    /// tables (SalesLocationHolderTouchedCommand).
    /// </summary>
    public class SalesLocationHolder
    {
        public SalesLocationHolder(SalesLocation salesLocation)
        {
            SalesLocation = salesLocation;
        }

        public SalesLocation SalesLocation { get; }
    }
}
