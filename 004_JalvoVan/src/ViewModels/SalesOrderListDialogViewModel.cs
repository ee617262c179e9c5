/*
 * Drives a dialog where the user opens an existing sales order or starts a new one, using one
 * holder per default sales type plus a first holder with no sales type. InitializeAsync builds
 * those holders from an optional config object and the settings, then picks and prepares the
 * initial one. The Group, Value, Me and IsNumberPanVisible setters copy their new value into every
 * holder. A typed value goes through OkFromValueCommand, which matches it against the selected
 * holder's orders or resolves it through FinalizeFromValue. The map command feeds its choice into
 * the same path, and every accepting route ends by invoking Callback or closing the dialog with
 * true.
 */
namespace JalvoVan.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;
    using Brimera.Objects;
    using JalvoVan.Models;
    using JalvoVan.Services.Navigation;
    using JalvoVan.ViewModels.Base;
    using Xamarin.Forms;

    public class SalesOrderListDialogViewModel : DialogViewModelBase<SalesOrderListDialogViewModel>
    {
        /// <summary>
        /// Holder that OkCommand, NewCommand, RefreshCommand and OkFromValueCommand read from;
        /// InitializeAsync sets it only when it is still null.
        /// </summary>
        private SalesOrderListHolder _SelectedItem;
        /// <summary>
        /// InitializeAsync writes this field directly, so nothing is copied into holders then; the
        /// holders created afterwards pick up the value through the Group getter.
        /// </summary>
        private string _Group;
        private string _Value;
        /// <summary>
        /// Like _Group, this is seeded from settings before any holder exists and then copied into
        /// each holder by its initializer.
        /// </summary>
        private bool _Me;

        private bool _IsNewEnabled;

        /// <summary>
        /// The order being returned; null means the caller should create a new order from
        /// SalesType, Value and SalesLocationItem.
        /// </summary>
        private SalesOrder _OkSalesOrder;

        private bool _IsMapEnabled;

        private bool _IsNumberPanVisible;

        public SalesOrderListHolder SelectedItem
        {
            get
            {
                return _SelectedItem;
            }
            set
            {
                SetProperty(ref _SelectedItem, value);
            }
        }

        /// <summary>
        /// Index 0 holds the holder with a null SelectedSalesType, and the rest follow the order of
        /// GetDefaultSalesTypes.
        /// </summary>
        public ObservableCollection<SalesOrderListHolder> Items { get; set; } = new ObservableCollection<SalesOrderListHolder>();

        public SalesOrderListDialogViewModel()
        {
        }

        /// <summary>
        /// Exceptions are swallowed, IsBusy is reset in finally, and the base task is returned in
        /// every case.
        /// </summary>
        public override System.Threading.Tasks.Task InitializeAsync(object navigationData)
        {
            try
            {
                IsBusy = true;

                // Without a config object the three flags keep their current values (false on a
                // new instance) and SalesType is left unchanged.
                if (navigationData != null && navigationData is SalesOrderListDialogConfig)
                {
                    IsNewEnabled = (navigationData as SalesOrderListDialogConfig).IsNewEnabled;
                    IsMapEnabled = (navigationData as SalesOrderListDialogConfig).IsMapEnabled;
                    SalesType = (navigationData as SalesOrderListDialogConfig).SalesType;
                }

                _Me = SettingsService.ShowMySalesOrdersFirst;
                
                // The saved default group is used only when OrderMode is 0; otherwise _Group keeps
                // whatever it held before.
                if (SettingsService.OrderMode == 0)
                    _Group = SettingsService.DefaultGroup;
                
                SalesOrderListHolder initialObject = null;

                // This first holder has no sales type; FinalizeFromValue can later derive the type
                // from a typed table name.
                Items.Add(new SalesOrderListHolder()
                {
                    SelectedSalesType = null,
                    Me = Me,
                    Group = Group,
                    OKText = "OK",
                    IsNewEnabled = IsNewEnabled,
                    IsMapEnabled = IsMapEnabled
                });

                foreach (var it in ASSalesTypeManager.GetDefaultSalesTypes())
                {
                    Items.Add(new SalesOrderListHolder()
                    {
                        SelectedSalesType = it,
                        Me = Me,
                        Group = Group,
                        OKText = "OK",
                        IsNewEnabled = IsNewEnabled,
                        IsMapEnabled = IsMapEnabled
                    });
                    
                    // If the same type occurred twice, the later holder would win because
                    // initialObject is overwritten.
                    if (SalesType != null && it == SalesType)
                        initialObject = Items.Last();
                }
                
                // An existing selection is kept; otherwise the holder matching the requested type
                // is used, else Items[0]. Example: if the config type equals the second default
                // type, Items[2] is selected.
                if (SelectedItem == null)
                {
                    if (initialObject != null)
                        SelectedItem = initialObject;
                    else
                        SelectedItem = Items[0];
                }
                
                // Only the selected holder is reset and loaded here; the others are left
                // untouched.
                SelectedItem.IsOfflineMode = false;
                SelectedItem.ErrorInfo = null;
                SelectedItem.OnAppearing(false);
            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }

            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Does nothing, because loading happens in InitializeAsync and RefreshCommand.
        /// </summary>
        public override void OnAppearing()
        {
        }

        /// <summary>
        /// A new Command is built on each get, and a Callback takes precedence over closing the
        /// dialog, with false reported either way.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (Callback != null)
                        Callback(false, this);
                    else
                        NavigationService.CloseDialogAsync(false);
                });
            }
        }

        public ICommand SelectGroupCommand
        {
            get
            {
                return new Command(() =>
                {
                    // Group names come from the cached sales locations, made distinct and sorted,
                    // and each becomes a choice whose value and name are the same.
                    var groups = Appx.Ref.SalesLocationItems.SalesLocationItemCache.GetInstances().Select(it => it.Group).Distinct().OrderBy(it => it).ToList();
                    var gro = groups.Select(it => new ChoiceItem { Value = it, Name = it }).ToList();
                    NavigationService.ShowChoiceDialogAsync("CHOIX", "Choisir un carré", gro, Group, (dialogResult, choice) =>
                    {
                        // The choice dialog is closed before its result is read, so it closes
                        // whether the user confirmed or not.
                        NavigationService.CloseDialogAsync(true);
                        if (dialogResult == true)
                        {
                            // A null choice value is stored as an empty string, and the group is
                            // also persisted as the default for later sessions.
                            Group = choice.Value ?? String.Empty;
                            SettingsService.DefaultGroup = Group;
                        }
                    }, true);
                });
            }
        }

        public string Group
        {
            get
            {
                return _Group;
            }
            set
            {
                // The action passed to SetProperty keeps every holder's Group equal to this one.
                SetProperty(ref _Group, value, "", () =>
                {
                    foreach (var view in Items)
                        view.Group = _Group;
                });
            }
        }

        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // Every holder receives the same typed value, which OkFromValueCommand later
                // matches against order names.
                SetProperty(ref _Value, value, "", () =>
                {
                    foreach (var view in Items)
                        view.Value = _Value;
                });
            }
        }

        public bool Me
        {
            get
            {
                return _Me;
            }
            set
            {
                SetProperty(ref _Me, value, "", () =>
                {
                    foreach (var view in Items)
                        view.Me = _Me;
                });
            }
        }

        /// <summary>
        /// Appends one character to Value. Example: Value "1" plus "2" gives "12", and a null Value
        /// plus "5" gives "5".
        /// </summary>
        public ICommand CharCommand => new Command<string>((c) =>
        {
            Value += c;
        });

        public ICommand ResetCharCommand => new Command(() =>
        {
            Value = String.Empty;
        });

        public ICommand MapCommand
        {
            get
            {
                // IsBusy is raised and a 40 ms delay runs before the map opens; IsBusy is cleared
                // once ShowDialogAsync's task completes.
                return new Command(async () =>
                {
                    IsBusy = true;
                    await System.Threading.Tasks.Task.Delay(40);

                    await NavigationService.ShowDialogAsync<SalesOrderMapDrawingDialogViewModel>(new SalesOrderMapDrawingDialogConfig(), async (dialogResult, vm) =>
                   {
                       // The map dialog is closed first, and its selection is then read from vm.
                       await NavigationService.CloseDialogAsync(false);

                       if (dialogResult == true)
                       {
                           // The map returns either a location, which is handled like a typed
                           // table, or an existing order, which is handled like a list selection.
                           var obj = vm.SelectedSalesLocationObject as SalesLocationItemResult;
                           if (obj != null)
                           {
                               Value = obj.Name;

                               // Looking up a null or unknown name can leave SalesType null, and
                               // then the holder with no sales type matches below.
                               SalesType = Appx.Ref.SalesTypes.SalesTypeCacheByName.GetInstance(obj.SalesTypeName);
                               
                               var foundItem = Items.Where(it => it.SelectedSalesType == SalesType).FirstOrDefault();

                               if (foundItem == null)
                                   await DialogService.ShowAlertAsync("Type de vente non pris en charge par le PAD.", "ATTENTION", "Fermer");
                               else
                               {
                                   SelectedItem = foundItem;
                                   // The holder's orders are replaced by the map's active orders,
                                   // so OkFromValueCommand matches the location name against them.
                                   SelectedItem.Items = vm.ActiveSalesOrders;

                                   if (Appx.Ref.SalesLocationItems.SalesLocationItemCache.Contains(obj.SalesLocationObjectId))
                                   {
                                       SalesLocationItem = Appx.Ref.SalesLocationItems.SalesLocationItemCache.GetInstance(obj.SalesLocationObjectId);
                                   }

                                   // Reuses the typed-value path, so a location with a single open
                                   // order opens that order and one with none starts a new one.
                                   OkFromValueCommand.Execute(null);
                               }
                           }
                           else
                           {
                               var soRes = vm.SelectedSalesLocationObject as SalesOrderResult;
                               if (soRes != null)
                               {
                                   OkSalesOrder = soRes.SalesOrder;
                                   // Ok derives SalesType again from the order's own type name.
                                   Ok();
                               }
                           }
                       }
                   }, false);

                    IsBusy = false;
                });
            }
        }
        
        public bool IsNewEnabled
        {
            get
            {
                return _IsNewEnabled;
            }
            set
            {
                SetProperty(ref _IsNewEnabled, value);
            }
        }

        public SalesOrder OkSalesOrder
        {
            get
            {
                return _OkSalesOrder;
            }
            set
            {
                SetProperty(ref _OkSalesOrder, value);
            }
        }

        public ICommand OkCommand
        {
            get
            {
                return new Command(() =>
                {
                    // If the holder has no selected order, OkSalesOrder is null and Ok reports
                    // success with no order, just as for a new one.
                    OkSalesOrder = SelectedItem.SelectedSalesOrder;
                    SalesType = SelectedItem.SelectedSalesType;
                    Ok();
                });
            }
        }

        /// <summary>
        /// When an order is present, SalesType is replaced by the order's type. Under per-user
        /// cash-in, an order made by another login is refused with a toast, the dialog stays open,
        /// and Callback is not invoked.
        /// </summary>
        private void Ok()
        {
            if (OkSalesOrder != null)
                SalesType = Appx.Ref.SalesTypes.SalesTypeCacheByName.GetInstance(OkSalesOrder.SalesTypeName);

            if ((OkSalesOrder != null) && (Appx.Ref.SalesTypes.SalesTypeCacheByName.GetInstance(OkSalesOrder.SalesTypeName).CashInMode == CashInMode.PerUser) &&
                (OkSalesOrder.CreateUserLogin != ASUserManager.GetCurrentUserLogin()))
            {
                DialogService.ShowToastAsync("Commande créée par " + OkSalesOrder.CreateUserLogin + ". Vous ne pouvez pas l'ouvrir", EToastDuration.Long);
            }
            else
            {
                if (Callback != null)
                    Callback(true, this);
                else
                    NavigationService.CloseDialogAsync(true);
            }
        }

        /// <summary>
        /// Reports success directly after FinalizeFromValue, without calling Ok; that is fine
        /// because no order is involved.
        /// </summary>
        public ICommand NewCommand => new Command(async () =>
        {
            IsBusy = false;
            OkSalesOrder = null;
            SalesType = SelectedItem.SelectedSalesType;

            var result = await FinalizeFromValue();

            if (result == true)
            {
                if (Callback != null)
                    Callback(true, this);
                else
                    await NavigationService.CloseDialogAsync(true);
            }
        });
    
        /// <summary>
        /// OnAppearing(true) reloads only the selected holder.
        /// </summary>
        public ICommand RefreshCommand => new Command(() =>
        {
            SelectedItem.OnAppearing(true);
        });

        public bool IsMapEnabled
        {
            get
            {
                return _IsMapEnabled;
            }
            set
            {
                SetProperty(ref _IsMapEnabled, value);
            }
        }

        /// <summary>
        /// A plain property with no change notification; callers read it from the view model passed
        /// to Callback.
        /// </summary>
        public SalesType SalesType
        {
            get;
            set;
        }

        /// <summary>
        /// Set only when a location resolves; this class never clears it, so a value from an
        /// earlier resolution remains.
        /// </summary>
        public SalesLocationItem SalesLocationItem
        {
            get;
            set;
        }
        
        /// <summary>
        /// Validates a new order against the floor plan. With the map disabled it returns true at
        /// once; otherwise it may replace SalesType and SalesLocationItem with those of a location
        /// whose Name equals Value.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> FinalizeFromValue()
        {
            if (IsMapEnabled)
            {
                // The types named "SP" and "TER" require a table number. Example: TER with an
                // empty Value shows a toast and returns false, while TER with Value "12" and a
                // location named "12" takes that location and its type.
                if (SalesType != null && ((SalesType.Name == "SP") || (SalesType.Name == "TER")))
                {
                    if (string.IsNullOrEmpty(Value))
                    {
                        DialogService.ShowToastAsync("N° de table requis", 1);
                        return false;
                    }

                    var sli = Appx.Ref.SalesLocationItems.SalesLocationItemCache.GetInstances().Where(it => it.Name == Value).FirstOrDefault();

                    if (sli != null)
                    {
                        SalesType = Appx.Ref.SalesTypes.SalesTypeCacheById.GetInstance(sli.SalesTypeId);
                        SalesLocationItem = sli;
                        return true;
                    }
                    else
                    {
                        // MapStrictMode decides what happens to an unknown table: TableNotAllowed
                        // refuses it, TablePrompt asks the user, and any other mode accepts it.
                        if (SettingsService.MapStrictMode == MapStrictMode.TableNotAllowed)
                        {
                            DialogService.ShowToastAsync("Il n'est pas possible de créer une table non définie dans la plan de salle", 2);
                            return false;
                        }
                        else if (SettingsService.MapStrictMode == MapStrictMode.TablePrompt)
                        {
                            var result = await DialogService.ShowConfirmAsync("Table " + Value + " n'existe pas dans la plan de salle, confirmer la création?", "CONFIRMATION", "Confirmer", "Annuler");
                            if (result)
                                return true;
                            else
                                return false;
                        }

                        return true;
                    }
                }
                else
                {
                    // With no sales type chosen, the typed name alone must supply the type through
                    // its location. Any other type, or an empty Value, is accepted unchanged.
                    if (SalesType == null && !string.IsNullOrEmpty(Value))
                    {
                        var sli = Appx.Ref.SalesLocationItems.SalesLocationItemCache.GetInstances().Where(it => it.Name == Value).FirstOrDefault();

                        if (sli != null)
                        {
                            SalesType = Appx.Ref.SalesTypes.SalesTypeCacheById.GetInstance(sli.SalesTypeId);
                            SalesLocationItem = sli;
                            return true;
                        }
                        else
                        {
                            if (SettingsService.MapStrictMode == MapStrictMode.TableNotAllowed)
                            {
                                DialogService.ShowToastAsync("Il n'est pas possible de créer une table non définie dans la plan de salle", 2);
                                return false;
                            }
                            else if (SettingsService.MapStrictMode == MapStrictMode.TablePrompt)
                            {
                                var result =await DialogService.ShowConfirmAsync("Table " + Value + " n'existe pas dans la plan de salle, confirmer la création?", "CONFIRMATION", "Confirmer", "Annuler");
                                if (result)
                                    return true;
                                else
                                    return false;
                            }

                            return true;
                        }
                    }
                }

                return true;
            }

            return true;
        }

        /// <summary>
        /// The first search matches on name and sales type, or any type when SalesType is null, and
        /// the second search falls back to name only. Zero matches start a new order, one match
        /// opens it, and several ask the user to choose. Example: Value "7" with orders "7" under
        /// SP and TER opens the SP one when SalesType is SP; under a third type, both match the
        /// fallback.
        /// </summary>
        public ICommand OkFromValueCommand => new Command(async () =>
        {
            IsBusy = false;

            if (SelectedItem != null)
            {
                SalesType = SelectedItem.SelectedSalesType;

                SalesOrder[] salesOrders = null;

                if (SelectedItem.Items != null)
                {
                    salesOrders = SelectedItem.Items.Where(it => it.Name == Value && (SalesType == null || it.SalesTypeName == SalesType.Name)).ToArray();

                    if (salesOrders == null || salesOrders.Length == 0)
                    {
                        salesOrders = SelectedItem.Items.Where(it => it.Name == Value).ToArray();
                    }
                }
                
                if (salesOrders == null || salesOrders.Length == 0)
                {
                    OkSalesOrder = null;
                    var result = await FinalizeFromValue();

                    if (result == true)
                    {
                        Ok();
                    }
                }
                else if (salesOrders.Length == 1)
                {
                    OkSalesOrder = salesOrders[0];
                    Ok();
                }
                else
                {
                    // The number pad is hidden and the holder's list refreshed so the user can
                    // pick among the matching orders.
                    SelectedItem.IsNumberPanVisible = false;
                    SelectedItem.RefreshFilteredItems();

                    DialogService.ShowToastAsync("Choisir une commande", 2);
                }
            }
            else
            {
                // With no holder selected, SalesType keeps its current value before validation.
                OkSalesOrder = null;
                var result = await FinalizeFromValue();

                if (result == true)
                {
                    Ok();
                }
            }
        });

        public bool IsNumberPanVisible
        {
            get
            {
                return _IsNumberPanVisible;
            }
            set
            {
                // Every holder receives the same visibility as this one.
                SetProperty(ref _IsNumberPanVisible, value, "", () =>
                {
                    foreach (var view in Items)
                        view.IsNumberPanVisible = _IsNumberPanVisible;
                });
            }
        }
    }

    /// <summary>
    /// Navigation data for InitializeAsync, which copies its values into the view model; SalesType
    /// chooses the initially selected holder.
    /// </summary>
    public class SalesOrderListDialogConfig
    {
        public bool IsNewEnabled { get; set; }

        public bool IsMapEnabled { get; set; }

        public SalesType SalesType { get; set; }
    }
}
