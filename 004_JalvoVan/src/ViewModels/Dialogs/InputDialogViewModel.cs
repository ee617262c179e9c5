using System.Globalization;
using System.Windows.Input;
using JalvoVan.Services.Navigation;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;

namespace JalvoVan.ViewModels.Dialogs
{
    /// <summary>
    /// One-entry dialog behind the text, pass code, number and price dialogs of
    /// INavigationService. OK answers only when the entry holds a value of InputType.
    /// </summary>
    public class InputDialogViewModel : DialogViewModelBase<InputDialogViewModel>
    {
        string _Message;
        string _Value;
        EDialogInputType _InputType = EDialogInputType.String;
        bool _IsPassword;
        bool _IsClearedText;

        public string Message
        {
            get { return _Message; }
            set { SetProperty(ref _Message, value); }
        }

        /// <summary>
        /// The entry's text.
        /// </summary>
        public string Value
        {
            get { return _Value; }
            set { SetProperty(ref _Value, value); }
        }

        public EDialogInputType InputType
        {
            get { return _InputType; }
            set { SetProperty(ref _InputType, value); }
        }

        public bool IsNumeric => InputType != EDialogInputType.String;

        public bool IsPassword
        {
            get { return _IsPassword; }
            set { SetProperty(ref _IsPassword, value); }
        }

        /// <summary>
        /// The entry offers a button that clears its text.
        /// </summary>
        public bool IsClearedText
        {
            get { return _IsClearedText; }
            set { SetProperty(ref _IsClearedText, value); }
        }

        public int IntValue { get; private set; }

        public decimal DecimalValue { get; private set; }

        public ICommand OkCommand => new Command(() =>
        {
            if (!TryParseValue())
            {
                DialogService.ShowToastAsync("Valeur invalide", 2);
                return;
            }
            Callback?.Invoke(true, this);
        });

        public ICommand CancelCommand => new Command(() => Callback?.Invoke(false, this));

        /// <summary>
        /// Numbers are read with a comma or a dot as the decimal separator.
        /// </summary>
        bool TryParseValue()
        {
            if (InputType == EDialogInputType.String)
                return true;

            string text = (Value ?? string.Empty).Trim().Replace(',', '.');
            if (InputType == EDialogInputType.Int)
            {
                bool ok = int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int intValue);
                IntValue = intValue;
                return ok;
            }

            bool isDecimal = decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal decimalValue);
            DecimalValue = decimalValue;
            return isDecimal;
        }
    }
}
