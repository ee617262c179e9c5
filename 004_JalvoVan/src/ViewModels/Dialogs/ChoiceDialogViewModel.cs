using System.Collections.Generic;
using System.Windows.Input;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;

namespace JalvoVan.ViewModels.Dialogs
{
    /// <summary>
    /// List of ChoiceItem; tapping one answers OK with it as SelectedChoice.
    /// </summary>
    public class ChoiceDialogViewModel : DialogViewModelBase<ChoiceDialogViewModel>
    {
        string _Message;
        List<ChoiceItem> _Choices = new List<ChoiceItem>();
        ChoiceItem _SelectedChoice;

        public string Message
        {
            get { return _Message; }
            set { SetProperty(ref _Message, value); }
        }

        public List<ChoiceItem> Choices
        {
            get { return _Choices; }
            set { SetProperty(ref _Choices, value); }
        }

        /// <summary>
        /// The default choice while the dialog is open, the chosen one once it answered.
        /// </summary>
        public ChoiceItem SelectedChoice
        {
            get { return _SelectedChoice; }
            set { SetProperty(ref _SelectedChoice, value); }
        }

        public ICommand ChoiceSelectedCommand => new Command<ChoiceItem>(choice =>
        {
            if (choice == null)
                return;
            SelectedChoice = choice;
            Callback?.Invoke(true, this);
        });

        public ICommand CancelCommand => new Command(() => Callback?.Invoke(false, this));
    }
}
