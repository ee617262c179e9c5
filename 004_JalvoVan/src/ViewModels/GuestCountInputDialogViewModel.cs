using System.Windows.Input;
using Brimera.Objects;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// View model of GuestCountInputDialog: a quick grid of 1 to 12 guests (or none), a numeric
    /// keypad, and for a sales type that can switch to LIM a "Limonade" answer. The answer is
    /// GuestCount plus IsLimSelected.
    /// </summary>
    public class GuestCountInputDialogViewModel : DialogViewModelBase<GuestCountInputDialogViewModel>
    {
        string _Message;
        string _Value = string.Empty;
        bool _IsNumericInput;
        SalesType _SalesType;

        public GuestCountInputDialogViewModel()
        {
            IsNumericInput = SettingsService.ShowNumPad;
        }

        public string Message
        {
            get { return _Message; }
            set { SetProperty(ref _Message, value); }
        }

        /// <summary>
        /// Digits typed on the keypad.
        /// </summary>
        public string Value
        {
            get { return _Value; }
            set { SetProperty(ref _Value, value); }
        }

        public bool IsNumericInput
        {
            get { return _IsNumericInput; }
            set { SetProperty(ref _IsNumericInput, value); }
        }

        public SalesType SalesType
        {
            get { return _SalesType; }
            set { SetProperty(ref _SalesType, value, onChanged: () => OnPropertyChanged(nameof(IsLIMVisible))); }
        }

        /// <summary>
        /// The LIM switch is offered when LIM orders are enabled (IsLimEnabled, the setting that
        /// also shows the LIM button on the home page) and the order is not LIM already.
        /// </summary>
        public bool IsLIMVisible => SettingsService.IsLimEnabled && SalesType != null && SalesType.SalesTypeId != SalesType.LIM_Id;

        public int GuestCount { get; private set; }

        public bool IsLimSelected { get; private set; }

        public ICommand CharCommand => new Command<string>(c =>
        {
            // Two digits are enough for a guest count.
            if ((Value ?? string.Empty).Length < 2)
                Value = (Value ?? string.Empty) + c;
        });

        public ICommand ResetCharCommand => new Command(() => Value = string.Empty);

        public ICommand OkCommand => new Command(() =>
        {
            int.TryParse(Value, out int count);
            Answer(count, false);
        });

        public ICommand GuestCountCommand => new Command<string>(count => Answer(int.Parse(count), false));

        public ICommand LimOKCommand => new Command<string>(count => Answer(int.Parse(count), true));

        public ICommand ToggleIsNumericInputCommand => new Command(() => IsNumericInput = !IsNumericInput);

        public ICommand CancelCommand => new Command(() => Callback?.Invoke(false, this));

        void Answer(int guestCount, bool isLimSelected)
        {
            GuestCount = guestCount;
            IsLimSelected = isLimSelected;
            Callback?.Invoke(true, this);
        }
    }
}
