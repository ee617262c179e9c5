/*
 * Backs a map and order settings dialog. OnAppearing reads the drawing-map switch and three
 * int-coded choices from SettingsService: order mode, map strict mode and default sales location
 * index. It builds a pick list for each choice, and OnDisappearing writes all four values back.
 * Each list puts the stored value first as the selected entry, then the enum's fixed options, with
 * Distinct removing the option equal to it. ShowDrawingMapFirst is saved by its toggle command and
 * again on disappearing. The dialog closes through Callback, with false from the back button and
 * true from GoBackwardCommand.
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
    /// The selections stay null until OnAppearing runs, so OnDisappearing depends on it having run
    /// before it reads Item1.
    /// </summary>
    public class MapSettingsDialogViewModel : DialogViewModelBase<MapSettingsDialogViewModel>
    {
        readonly IDependencyService _dependencyService;

        bool _IsCarrePAY;

        Tuple<int, string> _SelectedOrderMode;
        List<Tuple<int, string>> _OrderModes;

        Tuple<int, string> _SelectedMapStrictMode;
        List<Tuple<int, string>> _MapStrictModes;

        List<Tuple<int, string>> _SalesLocationIndexes;
        Tuple<int, string> _SelectedSalesLocationIndex;

        bool _ShowDrawingMapFirst;

        // Constructor
        public MapSettingsDialogViewModel(IDependencyService dependencyService) : base()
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
            // PAY
            IsCarrePAY = SettingsService.IsCarrePAY;

            // --------------------------- DrawingMap ---------------------------
            ShowDrawingMapFirst = SettingsService.ShowDrawingMapFirst;


            List<Tuple<int, string>> _OrderModes = new List<Tuple<int, string>>();
            // If the stored value equals POS, Distinct gives [POS, Both] with the stored tuple
            // first. A value matching neither option keeps all three entries.
            var selected = new Tuple<int, string>(SettingsService.OrderMode, ((EOrderMode)SettingsService.OrderMode).GetDisplayName());
            _OrderModes.Add(selected);
            _OrderModes.Add(new Tuple<int, string>((int)EOrderMode.Both, EOrderMode.Both.GetDisplayName()));
            _OrderModes.Add(new Tuple<int, string>((int)EOrderMode.POS, EOrderMode.POS.GetDisplayName()));
            OrderModes = _OrderModes.Distinct().ToList();
            SelectedOrderMode = selected;


            // --------------------------- MapStrictMode ---------------------------
            List<Tuple<int, string>> _MapStrictModes = new List<Tuple<int, string>>();
            // Same pattern with three fixed options, so the list ends with three or four entries.
            selected = new Tuple<int, string>(SettingsService.MapStrictMode, ((EMapStrictMode)SettingsService.MapStrictMode).GetDisplayName());
            _MapStrictModes.Add(selected);
            _MapStrictModes.Add(new Tuple<int, string>((int)EMapStrictMode.MapRequired, EMapStrictMode.MapRequired.GetDisplayName()));
            _MapStrictModes.Add(new Tuple<int, string>((int)EMapStrictMode.MapSuggestion, EMapStrictMode.MapSuggestion.GetDisplayName()));
            _MapStrictModes.Add(new Tuple<int, string>((int)EMapStrictMode.NoMap, EMapStrictMode.NoMap.GetDisplayName()));
            MapStrictModes = _MapStrictModes.Distinct().ToList();
            SelectedMapStrictMode = selected;


            // --------------------------- DefaultSalesLocationIndex ---------------------------
            List<Tuple<int, string>> _SalesLocationIndexes = new List<Tuple<int, string>>();
            // Six fixed indexes: a stored index among them leaves six entries, any other int
            // seven. The raw int in Item1 is what is saved back.
            selected = new Tuple<int, string>(SettingsService.DefaultSalesLocationIndex, ((ESalesLocationIndex)SettingsService.DefaultSalesLocationIndex).GetDisplayName());
            _SalesLocationIndexes.Add(selected);
            _SalesLocationIndexes.Add(new Tuple<int, string>((int)ESalesLocationIndex.Index1, ESalesLocationIndex.Index1.GetDisplayName()));
            _SalesLocationIndexes.Add(new Tuple<int, string>((int)ESalesLocationIndex.Index2, ESalesLocationIndex.Index2.GetDisplayName()));
            _SalesLocationIndexes.Add(new Tuple<int, string>((int)ESalesLocationIndex.Index3, ESalesLocationIndex.Index3.GetDisplayName()));
            _SalesLocationIndexes.Add(new Tuple<int, string>((int)ESalesLocationIndex.Index4, ESalesLocationIndex.Index4.GetDisplayName()));
            _SalesLocationIndexes.Add(new Tuple<int, string>((int)ESalesLocationIndex.Index5, ESalesLocationIndex.Index5.GetDisplayName()));
            _SalesLocationIndexes.Add(new Tuple<int, string>((int)ESalesLocationIndex.Index6, ESalesLocationIndex.Index6.GetDisplayName()));
            SalesLocationIndexes = _SalesLocationIndexes.Distinct().ToList();
            SelectedSalesLocationIndex = selected;
        }


        /// <summary>
        /// Saves the switch immediately. OnDisappearing writes the same property again, so the
        /// stored value ends up the same whether or not this ran.
        /// </summary>
        public System.Windows.Input.ICommand ToggleShowDrawingMapFirstCommand => new Command(() =>
        {
            SettingsService.ShowDrawingMapFirst = ShowDrawingMapFirst;
        });

        public Tuple<int, string> SelectedOrderMode { get => _SelectedOrderMode; set => SetProperty(ref _SelectedOrderMode, value); }
        public List<Tuple<int, string>> OrderModes { get => _OrderModes; set => SetProperty(ref _OrderModes, value); }

        public Tuple<int, string> SelectedMapStrictMode { get => _SelectedMapStrictMode; set => SetProperty(ref _SelectedMapStrictMode, value); }
        public List<Tuple<int, string>> MapStrictModes { get => _MapStrictModes; set => SetProperty(ref _MapStrictModes, value); }

        public List<Tuple<int, string>> SalesLocationIndexes { get => _SalesLocationIndexes; set => SetProperty(ref _SalesLocationIndexes, value); }
        public Tuple<int, string> SelectedSalesLocationIndex { get => _SelectedSalesLocationIndex; set => SetProperty(ref _SelectedSalesLocationIndex, value); }

        public bool ShowDrawingMapFirst { get => _ShowDrawingMapFirst; set => SetProperty(ref _ShowDrawingMapFirst, value); }



        // --------------------------- Lifecycle ---------------------------
        public override void OnDisappearing()
        {
            base.OnDisappearing();
            // Each Item1 is the raw stored int, so an unknown value left selected is written back
            // unchanged. A null selection here throws NullReferenceException.
            SettingsService.OrderMode = SelectedOrderMode.Item1;
            SettingsService.DefaultSalesLocationIndex = SelectedSalesLocationIndex.Item1;
            SettingsService.MapStrictMode = SelectedMapStrictMode.Item1;
            SettingsService.ShowDrawingMapFirst = ShowDrawingMapFirst;
        }

        /// <summary>
        /// Invokes Callback with true and this instance; nothing is saved here.
        /// </summary>
        public System.Windows.Input.ICommand GoBackwardCommand => new Command(() => { Callback?.Invoke(true, this); });
    }}
