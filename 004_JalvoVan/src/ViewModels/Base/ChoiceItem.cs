namespace JalvoVan.ViewModels.Base
{
    /// <summary>
    /// One entry of the choice dialog (INavigationService.ShowChoiceDialogAsync): Value is what the
    /// caller reads back, Name is shown, Tag carries the object behind the choice.
    /// </summary>
    public class ChoiceItem
    {
        public string Value { get; set; }
        public string Name { get; set; }
        public string ImageSource { get; set; }
        /// <summary>
        /// Colour name or hex code of the entry's background, or null for the default.
        /// </summary>
        public string BackColor { get; set; }
        public object Tag { get; set; }
    }
}
