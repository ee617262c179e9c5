/*
 * Backs a keyboard display settings dialog. OnAppearing copies values from SettingsService into
 * the bound properties and builds the pick lists. OnDisappearing writes the selections back and
 * clamps the three size values. Two switches are saved at once by their toggle commands instead.
 * Each pick list puts the stored value first as the selected entry, then the fixed options;
 * Distinct drops the option equal to it, since Tuple compares by value. The dialog closes through
 * Callback, with false from the back button and true from GoBackwardCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimera.Objects;
using JalvoVan.Models;
using JalvoVan.Services.Dependency;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// The lists and selections stay null until OnAppearing runs, and OnDisappearing reads Item1
    /// from the selections, so OnAppearing must run first.
    /// </summary>
    public class KeyboardSettingsDialogViewModel : DialogViewModelBase<KeyboardSettingsDialogViewModel>
    {
        readonly IDependencyService _dependencyService;

        bool _IsCarrePAY;
        bool _IsSwitchProductPageVisible;
        bool _ShowNumPad;

        List<Tuple<int, string>> _KeyboardDisplayModes;
        Tuple<int, string> _SelectedKeyboardDisplayMode;

        int _SelectedSalesOrderKeyboardHeight;
        int _SelectedSalesOrderKeyBoardRowHeight;
        int _SelectedSalesOrderSubProductPageWidth;

        public Tuple<int, string> _SelectedKeyboardFontSize;
        List<Tuple<int, string>> _KeyboardFontSizes;

        // Constructor
        public KeyboardSettingsDialogViewModel(IDependencyService dependencyService) : base()
        {
            _dependencyService = dependencyService;
            Title = "Affichage clavier";
        }

        
        // PAY
        public bool IsCarrePAY { get => _IsCarrePAY; set => SetProperty(ref _IsCarrePAY, value); }


        // --------------------------- System ---------------------------
        public override void OnBackButtonPressed() { Callback?.Invoke(false, this); }

        /// <summary>
        /// Reloads every value from SettingsService each time the dialog appears, so values left
        /// unsaved are replaced on the next showing.
        /// </summary>
        public override void OnAppearing()
        {
            // PAY
            IsCarrePAY = SettingsService.IsCarrePAY;


            // --------------------------- Affichage du clavier ---------------------------
            // BasketPage - AppBar visible
            IsSwitchProductPageVisible = SettingsService.IsSwitchProductPageVisible;

            // BasketPage - Au démarrage, afficher le clavier numérique
            ShowNumPad = SettingsService.ShowNumPad;


            // --------------------------- Affichage du clavier lors de la saisie d'un article ---------------------------
            List<Tuple<int, string>> _KeyboardDisplayModes = new List<Tuple<int, string>>();
            // The stored int is cast to the enum only to get a display name. Item1 keeps the raw
            // int, so a number outside the enum is written back unchanged if left selected.
            var selected = new Tuple<int, string>(SettingsService.KeyBoardDisplayMode, ((EKeyboardDisplayMode)SettingsService.KeyBoardDisplayMode).GetDisplayName());
            _KeyboardDisplayModes.Add(selected);
            _KeyboardDisplayModes.Add(new Tuple<int, string>((int)EKeyboardDisplayMode.None, EKeyboardDisplayMode.None.GetDisplayName()));
            _KeyboardDisplayModes.Add(new Tuple<int, string>((int)EKeyboardDisplayMode.ShowOnly, EKeyboardDisplayMode.ShowOnly.GetDisplayName()));
            // The local list hides the field of the same name, so the field is filled only through
            // the property. Distinct keeps the first of equal tuples: stored None gives [None,
            // ShowOnly], and the selection below is the very object in the list.
            KeyboardDisplayModes = _KeyboardDisplayModes.Distinct().ToList();
            SelectedKeyboardDisplayMode = selected;


            // These are copied unchecked; limits apply only when saving.
            SelectedSalesOrderKeyboardHeight = SettingsService.SalesOrderKeyBoardHeight;
            SelectedSalesOrderKeyBoardRowHeight = SettingsService.SalesOrderKeyBoardRowHeight;
            SelectedSalesOrderSubProductPageWidth = SettingsService.SalesOrderSubProductPageWidth;


            List<Tuple<int, string>> _KeyboardFontSizes = new List<Tuple<int, string>>();
            // Stored 12 gives 12, then 8 to 11 and 13 to 18 after Distinct (11 entries). Stored 20
            // gives 20, then 8 to 18 (12 entries), and 20 is saved back as is, since font size has
            // no clamp.
            selected = new Tuple<int, string>(SettingsService.KeyboardFontSize, SettingsService.KeyboardFontSize.ToString());
            _KeyboardFontSizes.Add(selected);
            _KeyboardFontSizes.Add(new Tuple<int, string>(8, 8.ToString()));
            _KeyboardFontSizes.Add(new Tuple<int, string>(9, 9.ToString()));
            _KeyboardFontSizes.Add(new Tuple<int, string>(10, 10.ToString()));
            _KeyboardFontSizes.Add(new Tuple<int, string>(11, 11.ToString()));
            _KeyboardFontSizes.Add(new Tuple<int, string>(12, 12.ToString()));
            _KeyboardFontSizes.Add(new Tuple<int, string>(13, 13.ToString()));
            _KeyboardFontSizes.Add(new Tuple<int, string>(14, 14.ToString()));
            _KeyboardFontSizes.Add(new Tuple<int, string>(15, 15.ToString()));
            _KeyboardFontSizes.Add(new Tuple<int, string>(16, 16.ToString()));
            _KeyboardFontSizes.Add(new Tuple<int, string>(17, 17.ToString()));
            _KeyboardFontSizes.Add(new Tuple<int, string>(18, 18.ToString()));
            KeyboardFontSizes = _KeyboardFontSizes.Distinct().ToList();
            SelectedKeyboardFontSize = selected;
        }



        // IsSwitchProductPageVisible
        public bool IsSwitchProductPageVisible { get => _IsSwitchProductPageVisible; set => SetProperty(ref _IsSwitchProductPageVisible, value); }
        /// <summary>
        /// A new Command is built on each read. It saves the switch at once from the current
        /// property value. OnDisappearing never writes this setting, so a change is stored only
        /// through this command.
        /// </summary>
        public System.Windows.Input.ICommand ToggleIsSwitchProductPageVisibleCommand => new Command(() =>
        {
            SettingsService.IsSwitchProductPageVisible = IsSwitchProductPageVisible;
        });

        // ShowNumPad
        public bool ShowNumPad { get => _ShowNumPad; set => SetProperty(ref _ShowNumPad, value); }
        /// <summary>
        /// Saves ShowNumPad at once in the same way; it too is absent from OnDisappearing.
        /// </summary>
        public System.Windows.Input.ICommand ToggleShowNumPadCommand => new Command(() =>
        {
            SettingsService.ShowNumPad = ShowNumPad;
        });



        // KeyboardDisplayMode
        public List<Tuple<int, string>> KeyboardDisplayModes { get => _KeyboardDisplayModes; set => SetProperty(ref _KeyboardDisplayModes, value); }
        public Tuple<int, string> SelectedKeyboardDisplayMode { get => _SelectedKeyboardDisplayMode; set => SetProperty(ref _SelectedKeyboardDisplayMode, value); }


        // SalesOrderKeyboardHeight
        public int SelectedSalesOrderKeyboardHeight { get => _SelectedSalesOrderKeyboardHeight; set => SetProperty(ref _SelectedSalesOrderKeyboardHeight, value); }
        // SelectedSalesOrderKeyBoardRowHeight
        public int SelectedSalesOrderKeyBoardRowHeight { get => _SelectedSalesOrderKeyBoardRowHeight; set => SetProperty(ref _SelectedSalesOrderKeyBoardRowHeight, value); }
        // SelectedSalesOrderSubProductPageWidth
        public int SelectedSalesOrderSubProductPageWidth { get => _SelectedSalesOrderSubProductPageWidth; set => SetProperty(ref _SelectedSalesOrderSubProductPageWidth, value); }

        public Tuple<int, string> SelectedKeyboardFontSize { get => _SelectedKeyboardFontSize; set => SetProperty(ref _SelectedKeyboardFontSize, value); }
        public List<Tuple<int, string>> KeyboardFontSizes { get => _KeyboardFontSizes; set => SetProperty(ref _KeyboardFontSizes, value); }


        // --------------------------- Lifecycle ---------------------------
        public override void OnDisappearing()
        {
            base.OnDisappearing();
            // The display mode is saved as its raw int. Each size is clamped before saving: height
            // to 160..520, row height to 30..300, page width to 44..200. For example, a height of
            // 600 is saved as 520 and 100 as 160. Only the setting is clamped; the bound property
            // keeps the typed value until the next OnAppearing.
            SettingsService.KeyBoardDisplayMode = SelectedKeyboardDisplayMode.Item1;

            // Sales order height
            if (SelectedSalesOrderKeyboardHeight < 160)
                SettingsService.SalesOrderKeyBoardHeight = 160;
            else if (SelectedSalesOrderKeyboardHeight > 520)
                SettingsService.SalesOrderKeyBoardHeight = 520;
            else
                SettingsService.SalesOrderKeyBoardHeight = SelectedSalesOrderKeyboardHeight;



            // keyboard row height
            if (SelectedSalesOrderKeyBoardRowHeight < 30)
                SettingsService.SalesOrderKeyBoardRowHeight = 30;
            else if (SelectedSalesOrderKeyBoardRowHeight > 300)
                SettingsService.SalesOrderKeyBoardRowHeight = 300;
            else
                SettingsService.SalesOrderKeyBoardRowHeight = SelectedSalesOrderKeyBoardRowHeight;


            // Sales order product page width
            if (SelectedSalesOrderSubProductPageWidth < 44)
                SettingsService.SalesOrderSubProductPageWidth = 44;
            else if (SelectedSalesOrderSubProductPageWidth > 200)
                SettingsService.SalesOrderSubProductPageWidth = 200;
            else
                SettingsService.SalesOrderSubProductPageWidth = SelectedSalesOrderSubProductPageWidth;


            // Keyboard font size
            SettingsService.KeyboardFontSize = SelectedKeyboardFontSize.Item1;
        }

        /// <summary>
        /// Invokes Callback with true and this instance; nothing is saved here.
        /// </summary>
        public System.Windows.Input.ICommand GoBackwardCommand => new Command(() => { Callback?.Invoke(true, this); });
    }
}
