/*
 * Backs a sales order detail settings dialog that holds two int-coded choices, adjective mode and
 * set mode. OnAppearing reads both from SettingsService and builds a pick list for each, with the
 * stored value selected. OnDisappearing writes the selected Item1 values back. The dialog closes
 * through Callback, with false from the back button and true from GoBackwardCommand.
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
    /// IsCarrePAY is only read from the settings here and is never written back.
    /// </summary>
    public class SalesOrderDetailSettingsDialogViewModel : DialogViewModelBase<SalesOrderDetailSettingsDialogViewModel>
    {
        readonly IDependencyService _dependencyService;

        bool _IsCarrePAY;
        List<Tuple<int, string>> _AdjectiveModes;
        Tuple<int, string> _SelectedAdjectiveMode;

        List<Tuple<int, string>> _SetModes;
        Tuple<int, string> _SelectedSetMode;

        // Constructor
        public SalesOrderDetailSettingsDialogViewModel(IDependencyService dependencyService) : base()
        {
            _dependencyService = dependencyService;
            Title = "Configuration";
        }


        // PAY
        public bool IsCarrePAY { get => _IsCarrePAY; set => SetProperty(ref _IsCarrePAY, value); }


        // --------------------------- System ---------------------------
        public override void OnBackButtonPressed() { Callback?.Invoke(false, this); }

        public override void OnAppearing()
        {
            // --------------------------- PAY ---------------------------
            IsCarrePAY = SettingsService.IsCarrePAY;

            // --------------------------- AdjectiveMode ---------------------------
            List<Tuple<int, string>> _AdjectiveModes = new List<Tuple<int, string>>();
            // The stored adjective mode comes first and is the instance selected, followed by
            // ShortCut and FullScreen, less the one equal to it. An unknown number is kept as it is.
            var selected = new Tuple<int, string>(SettingsService.AdjectiveMode, ((EAdjectiveMode)SettingsService.AdjectiveMode).GetDisplayName());
            _AdjectiveModes.Add(selected);
            _AdjectiveModes.Add(new Tuple<int, string>((int)EAdjectiveMode.ShortCut, EAdjectiveMode.ShortCut.GetDisplayName()));
            _AdjectiveModes.Add(new Tuple<int, string>((int)EAdjectiveMode.FullScreen, EAdjectiveMode.FullScreen.GetDisplayName()));
            // Distinct compares tuples by value and keeps the first. Stored FullScreen gives
            // [FullScreen, ShortCut], two entries; a number outside the enum gives three.
            AdjectiveModes = _AdjectiveModes.Distinct().ToList();
            SelectedAdjectiveMode = selected;

            // --------------------------- SetMode ---------------------------
            List<Tuple<int, string>> _SetModes = new List<Tuple<int, string>>();
            // The stored set mode comes first, followed by None, Sequencial and AllSameTime, less the
            // one equal to it.
            selected = new Tuple<int, string>(SettingsService.SetMode, ((ESetMode)SettingsService.SetMode).GetDisplayName());
            _SetModes.Add(selected);
            _SetModes.Add(new Tuple<int, string>((int)ESetMode.None, ESetMode.None.GetDisplayName()));
            _SetModes.Add(new Tuple<int, string>((int)ESetMode.Sequencial, ESetMode.Sequencial.GetDisplayName()));
            _SetModes.Add(new Tuple<int, string>((int)ESetMode.AllSameTime, ESetMode.AllSameTime.GetDisplayName()));
            // Stored Sequencial gives [Sequencial, None, AllSameTime], so the list ends with three
            // or four entries.
            SetModes = _SetModes.Distinct().ToList();
            SelectedSetMode = selected;
        }

        public List<Tuple<int, string>> AdjectiveModes { get => _AdjectiveModes; set => SetProperty(ref _AdjectiveModes, value); }
        public Tuple<int, string> SelectedAdjectiveMode { get => _SelectedAdjectiveMode; set => SetProperty(ref _SelectedAdjectiveMode, value); }

        public List<Tuple<int, string>> SetModes { get => _SetModes; set => SetProperty(ref _SetModes, value); }
        public Tuple<int, string> SelectedSetMode { get => _SelectedSetMode; set => SetProperty(ref _SelectedSetMode, value); }


        // --------------------------- Lifecycle ---------------------------
        public override void OnDisappearing()
        {
            base.OnDisappearing();
            // Item1 is read from selections that only OnAppearing sets, so called before it, these
            // lines throw NullReferenceException. An unknown stored number left selected is
            // written back unchanged.
            SettingsService.AdjectiveMode = SelectedAdjectiveMode.Item1;
            SettingsService.SetMode = SelectedSetMode.Item1;
        }

        /// <summary>
        /// Invokes Callback with true and this instance; nothing is saved here.
        /// </summary>
        public System.Windows.Input.ICommand GoBackwardCommand => new Command(() => { Callback?.Invoke(true, this); });
    }
}
