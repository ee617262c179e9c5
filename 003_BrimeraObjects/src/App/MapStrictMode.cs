namespace Brimera.Objects
{
    /// <summary>
    /// Valeurs du réglage MapStrictMode comparées par la saisie de table ; mêmes valeurs que
    /// EMapStrictMode.
    /// </summary>
    public static class MapStrictMode
    {
        public const int TablePrompt = (int)EMapStrictMode.MapSuggestion;
        public const int TableNotAllowed = (int)EMapStrictMode.MapRequired;
    }
}
