/*
 * Backs a keypad dialog for typing a short value, the table number its toast asks for.
 * InitializeAsync reads up to five key letters from the sales type in a SalesOrdersByNameConfig,
 * falls back to a built-in string, and spreads them over Letter1 to Letter5 for binding.
 * OnAppearing clears Value, CharCommand appends each pressed key and ResetCharCommand clears it.
 * OkCommand rejects a blank Value with a toast, otherwise reports through Callback or closes the
 * dialog. CancelCommand reports false the same way.
 */
using System.Windows.Input;

using JalvoVan.ViewModels.Base;

using Xamarin.Forms;

namespace JalvoVan.ViewModels {
    public class SalesOrdersByNameDialogViewModel : DialogViewModelBase<SalesOrdersByNameDialogViewModel> {
        private bool _IsMapFirst;
        private string _Letters;
        private string _Letter1;
        private string _Letter2;
        private string _Letter3;
        private string _Letter4;
        private string _Letter5;
        private string _Value;

        public SalesOrdersByNameDialogViewModel() {
            Title = "No TABLE";
        }

        public override void OnAppearing() {
            Value = string.Empty;
        }

        public bool IsMapFirst {
            get { return _IsMapFirst; }
            set { SetProperty(ref _IsMapFirst, value); }
        }

        public override System.Threading.Tasks.Task InitializeAsync(object navigationData) {
            // Without this config or with a null SalesType, Letters keeps whatever it held before,
            // so a reused instance shows its earlier letters.
            if (navigationData is SalesOrdersByNameConfig) {
                var st = (navigationData as SalesOrdersByNameConfig).SalesType;
                if (st != null)
                    Letters = st.PromptSalesLocationItemName_Letters;
            }

            var lts = Letters;
            // Null or empty Letters falls back to the built-in five-letter string, so the five
            // slots are never all blank.
            if (string.IsNullOrEmpty(lts))
                lts = "TABCE";

            // Each slot takes one character or stays empty; for example "AB" gives Letter1 "A",
            // Letter2 "B" and empty Letter3 to Letter5, and characters past the fifth are dropped.
            Letter1 = lts.Length > 0 ? lts[0].ToString() : string.Empty;
            Letter2 = lts.Length > 1 ? lts[1].ToString() : string.Empty;
            Letter3 = lts.Length > 2 ? lts[2].ToString() : string.Empty;
            Letter4 = lts.Length > 3 ? lts[3].ToString() : string.Empty;
            Letter5 = lts.Length > 4 ? lts[4].ToString() : string.Empty;

            // True only when OrderMode is exactly 0.
            IsMapFirst = SettingsService.OrderMode == 0;

            return base.InitializeAsync(navigationData);
        }

        public string Letters {
            get { return _Letters; }
            set { SetProperty(ref _Letters, value); }
        }

        public string Letter1 {
            get { return _Letter1; }
            set { SetProperty(ref _Letter1, value); }
        }

        public string Letter2 {
            get { return _Letter2; }
            set { SetProperty(ref _Letter2, value); }
        }

        public string Letter3 {
            get { return _Letter3; }
            set { SetProperty(ref _Letter3, value); }
        }

        public string Letter4 {
            get { return _Letter4; }
            set { SetProperty(ref _Letter4, value); }
        }

        public string Letter5 {
            get { return _Letter5; }
            set { SetProperty(ref _Letter5, value); }
        }

        public string Value {
            get { return _Value; }
            set { SetProperty(ref _Value, value); }
        }

        public ICommand CharCommand {
            // A new Command is built on every read; appending to a null Value yields just the
            // pressed key.
            get => new Command<string>(c => {
                Value += c;
            });
        }

        public ICommand ResetCharCommand {
            get => new Command(() => {
                Value = string.Empty;
            });
        }

        public ICommand OkCommand {
            get => new Command(() => {
                // Whitespace-only input counts as empty and keeps the dialog open.
                if (string.IsNullOrWhiteSpace(Value)) {
                    DialogService.ShowToastAsync("Entrer un No de table", 2);
                }
                else {
                    // Passes this so the caller can read Value from the view model.
                    if (Callback != null)
                        Callback(true, this);
                    else
                        NavigationService.CloseDialogAsync(true);
                }
            });
        }

        public ICommand CancelCommand {
            get => new Command(() => {
                // Reports false so the caller can tell a cancel from a confirmed entry.
                if (Callback != null)
                    Callback(false, this);
                else
                    NavigationService.CloseDialogAsync(true);
            });
        }
    }
}
