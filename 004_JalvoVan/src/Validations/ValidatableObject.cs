/*
 * Holds one value with its rules and the result of the last check, and raises PropertyChanged for
 * Value, Errors and IsValid so that bindings refresh.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace JalvoVan.Validations
{
    /// <summary>
    /// A value with its validation rules. Validate() checks every rule and keeps the messages of
    /// the failing ones in Errors.
    /// </summary>
    public class ValidatableObject<T> : INotifyPropertyChanged, IValidity
    {
        private List<string> _errors = new List<string>();
        private T _value;
        /// <summary>
        /// Starts true with Errors empty, so an object that was never validated reads as valid.
        /// </summary>
        private bool _isValid = true;

        public List<IValidationRule<T>> Validations { get; } = new List<IValidationRule<T>>();

        public List<string> Errors
        {
            get { return _errors; }
            set { _errors = value; OnPropertyChanged(); }
        }

        public T Value
        {
            get { return _value; }
            // Setting Value does not run the rules; IsValid keeps the last result until Validate
            // is called again.
            set { _value = value; OnPropertyChanged(); }
        }

        public bool IsValid
        {
            get { return _isValid; }
            set { _isValid = value; OnPropertyChanged(); }
        }

        public bool Validate()
        {
            // Rules run in list order on the current Value. Example: two failing rules out of
            // three give two messages and IsValid false. A failing rule whose message is null adds
            // a null entry.
            Errors = Validations.Where(v => !v.Check(Value)).Select(v => v.ValidationMessage).ToList();
            IsValid = !Errors.Any();
            return IsValid;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
