namespace JalvoVan.ViewModels.Base
{
    /// <summary>
    /// Font Awesome glyphs (their code points) used by FontImageSource in the pages; the font
    /// family names are given by the pages (FA_Light, FA_Regular).
    /// </summary>
    public static class FontAwesomeSolid
    {
        public const string SearchPlus = "\uf00e";
        public const string AmazonPay = "\uf42c";
        public const string ProjectDiagram = "\uf542";
    }

    public static class FontAwesomeRegular
    {
        public const string Compass = "\uf14e";
    }
}
