namespace JalvoVan.Validations
{
    /// <summary>
    /// Fails on null, and on a string that is empty or only white space.
    /// </summary>
    public class IsNotNullOrEmptyRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value == null)
                return false;

            var str = value as string;
            return str == null || !string.IsNullOrWhiteSpace(str);
        }
    }
}
