/*
 * Walks the user through the modifier steps of one sales order line, one ProductModifierModel at a
 * time. In each step the user raises or lowers the quantity of each choice within per-item and
 * per-group limits. Every quantity change updates prices on the model, refreshes stock labels in
 * the background, and re-runs CheckIfCompleted, which sets the current step's IsCompleted flag and
 * ValidationMessage. NextStepCommand advances only past a completed step. On the last step, Valid
 * confirms that every step is complete before returning true through Callback or closing the
 * dialog. DialogConfig carries the model in, and its RecomputeAddInfo turns the chosen quantities
 * into child detail records.
 */
using Brimera.Common;
using Brimera.Objects;
using Brimera.Objects.Models.ModelViews;
using JalvoVan.Models;
using JalvoVan.ViewModels.Base;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.ViewModels
{
    public class SalesOrderDetailModifierViewModel : DialogViewModelBase<SalesOrderDetailModifierViewModel>
    {
        decimal _TotalPrice;
        DialogConfig _Data;
        ProductModifierModel _SelectedProductModifierModel;
        bool _HasChanges;
        string _ValidationMessage;
        /// <summary>
        /// Set while Valid runs, so a second call arriving meanwhile returns at once without
        /// repeating the check or the callback.
        /// </summary>
        bool IsValidating = false;
        public SalesOrderDetailModifierViewModel()
        {
        }
        /// <summary>
        /// Accepts only a DialogConfig; any other navigation data leaves Data unchanged. The first
        /// step is selected before the handler is attached, so the setter checks its completion
        /// right away. With zero steps, nothing is selected and no handler is attached here.
        /// </summary>
        public override Task InitializeAsync(object navigationData)
        {
            if (navigationData != null && navigationData is DialogConfig)
            {
                Data = navigationData as DialogConfig;
                if (Data.Model.ProductModifierModels.Count > 0)
                {
                    SelectedProductModifierModel = Data.Model.ProductModifierModels[0];
                    Data.Model.PropertyChanged += Model_PropertyChanged;
                }
            }
            return base.InitializeAsync(navigationData);
        }


		public decimal TotalPrice { get => _TotalPrice; set => SetProperty(ref _TotalPrice, value); }


        public DialogConfig Data { get => _Data; set => SetProperty(ref _Data, value); }

        /// <summary>
        /// CheckIfCompleted treats a step that is not yet loaded as complete without judging it. It
        /// is therefore run again once the model reports FirstLoaded.
        /// </summary>
        void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FirstLoaded")
                CheckIfCompleted();
        }

        public ProductModifierModel SelectedProductModifierModel
        {
            get => _SelectedProductModifierModel;
            set
            {
                if (value != _SelectedProductModifierModel)
                {
                    _SelectedProductModifierModel = value;
                    // The check runs before the notifications, so ValidationMessage and
                    // IsCompleted already describe the new step when the view re-reads IsFinalStep
                    // and IsValidable.
                    CheckIfCompleted();
                    OnPropertyChanged(nameof(SelectedProductModifierModel));
                    OnPropertyChanged(nameof(IsFinalStep));
                    OnPropertyChanged(nameof(IsValidable));
                    // RefreshStocks is async void and is not awaited, so stock labels for the new
                    // step may update after this setter returns.
                    RefreshStocks();
                }
            }
        }

        public bool HasChanges
        {
            get => _HasChanges;
            set
            {
                if (value != _HasChanges)
                {
                    _HasChanges = value;
                    OnPropertyChanged(nameof(HasChanges));
                }
            }
        }

        public string ValidationMessage
        {
            get => _ValidationMessage;
            set
            {
                if (value != _ValidationMessage)
                {
                    _ValidationMessage = value;
                    OnPropertyChanged(nameof(ValidationMessage));
                    OnPropertyChanged(nameof(IsValidable));
                }
            }
        }
        /// <summary>
        /// Finishing is allowed only on the last step, with no pending message and every step
        /// complete. A change for this property is raised whenever ValidationMessage or the
        /// selected step changes.
        /// </summary>
        public bool IsValidable => string.IsNullOrEmpty(ValidationMessage) && IsFinalStep && IsAllCompleted;
        public bool IsAllCompleted
        {
            get
            {
                // Without data every step counts as complete, and an empty step list also yields
                // true.
                if (Data != null && Data.Model != null)
                {
                    var isAllCompleted = true;

                    foreach (var pmm in Data.Model.ProductModifierModels)
                    {
                        if (!pmm.IsCompleted)
                        {
                            isAllCompleted = false;
                            break;
                        }
                    }
                    return isAllCompleted;
                }
                else
                    return true;
            }
        }

        /// <summary>
        /// Requires Data.Model to be set whenever a step is selected. With a single step, that step
        /// is both first and final.
        /// </summary>
        public bool IsFinalStep => SelectedProductModifierModel != null && Data.Model.ProductModifierModels.IndexOf(SelectedProductModifierModel) == Data.Model.ProductModifierModels.Count - 1;

        public override void OnAppearing()
        {
            if (Data != null && Data.Model != null)
                Data.Model.PropertyChanged += Model_PropertyChanged;
            base.OnAppearing();
        }
        public override void OnDisappearing()
        {
            if (Data != null && Data.Model != null)
                Data.Model.PropertyChanged -= Model_PropertyChanged;
            base.OnDisappearing();
        }
        /// <summary>
        /// Acts as a toggle when each product may be picked at most once. With IMaxSelCount 1, an
        /// item at quantity 1 goes back to 0. An item at 0, or any item under another limit, is
        /// incremented.
        /// </summary>
        public ICommand ItemClickSalesOrderDetailQtyCommand => new Command<ModifierSalesOrderDetailModel>((item) =>
        {
            if (item == null)
                return;

            if (item.Qty >= SelectedProductModifierModel.ProductModifier.IMaxSelCount && SelectedProductModifierModel.ProductModifier.IMaxSelCount == 1)
            {
                MinusSalesOrderDetailQtyCommand.Execute(item);
            }
            else
            {
                PlusSalesOrderDetailQtyCommand.Execute(item);
            }
        });
        public ICommand PlusSalesOrderDetailQtyCommand => new Command<ModifierSalesOrderDetailModel>((item) =>
        {
            if (item == null)
                return;
            if (!item.Product.IsActive)
            {
                DialogService.ShowToastAsync("INACTIF");
                return;
            }

            ValidationMessage = null;
            // Blocks the increment only when the product is stock-bound, a remaining quantity is
            // known, and the out-of-stock action is NoSold. Example: RemainingQty 3, item.Qty 1
            // and model Qty 2 give 3 - (2 × 2) = -1. The toast is shown and nothing changes,
            // including HasChanges.
            if (item.Product.IsStockBinding && item.RemainingQty.HasValue && item.RemainingQty.Value - ((decimal)((item.Qty + 1) * Data.Model.Qty)) < 0 && item.OutOfStockAction.HasValue && item.OutOfStockAction.Value == OutOfStockActionObject.NoSold.Code)
                DialogService.ShowToastAsync("PLUS ASSEZ EN STOCK");
            else
            {
                // In a radio step all choices are reset first, so the tapped item ends at 1. No
                // per-item or group limit is checked in this branch.
                if (SelectedProductModifierModel.IsRadio)
                {
                    foreach (var m in SelectedProductModifierModel.ModifierSalesOrderDetailModels)
                    {
                        m.Qty = 0;
                    }
                    item.Qty++;
                    // Here the extra price replaces the unit price, whereas the multi-select
                    // branch below adds it to DiscountValue.
                    if (SelectedProductModifierModel.ProductModifier.ExtraUnitPrice != 0 && SelectedProductModifierModel.ProductModifier.IncludingQty != 0 && SelectedProductModifierModel.TotalQty > SelectedProductModifierModel.ProductModifier.IncludingQty)
                    {
                        item.UnitPrice = SelectedProductModifierModel.ProductModifier.ExtraUnitPrice;
                    }
                    Data.Model.RefreshTotalPrice();
                    RefreshStocks();
                    if (CheckIfCompleted())
                    {
                        // Auto-advance: when the step is complete and its TotalQty now equals a
                        // positive GMaxSelCount, the next step is selected. If this was the last
                        // step, Valid runs instead.
                        if (SelectedProductModifierModel.ProductModifier.GMaxSelCount > 0 && SelectedProductModifierModel.TotalQty == SelectedProductModifierModel.ProductModifier.GMaxSelCount)
                        {
                            NextStepCommand.Execute(null);
                        }

                    }
                }
                else if (SelectedProductModifierModel.ProductModifier.IMaxSelCount < 0 || item.Qty < SelectedProductModifierModel.ProductModifier.IMaxSelCount)
                {
                    if (SelectedProductModifierModel.ProductModifier.GMaxSelCount < 0 || SelectedProductModifierModel.TotalQty < SelectedProductModifierModel.ProductModifier.GMaxSelCount)
                    {
                        item.Qty++;
                        // Units beyond IncludingQty carry a surcharge kept in DiscountValue.
                        // Example: with IncludingQty 2 and ExtraUnitPrice 0.5, once TotalQty read
                        // after the increment exceeds 2, each further increment adds 0.5 to the
                        // tapped item's DiscountValue.
                        if (SelectedProductModifierModel.ProductModifier.ExtraUnitPrice != 0 && SelectedProductModifierModel.ProductModifier.IncludingQty != 0 && SelectedProductModifierModel.TotalQty > SelectedProductModifierModel.ProductModifier.IncludingQty)
                        {
                            item.DiscountValue += SelectedProductModifierModel.ProductModifier.ExtraUnitPrice;
                        }
                        Data.Model.RefreshTotalPrice();
                        RefreshStocks();
                        if (CheckIfCompleted())
                        {
                            if (SelectedProductModifierModel.ProductModifier.GMaxSelCount > 0 && SelectedProductModifierModel.TotalQty == SelectedProductModifierModel.ProductModifier.GMaxSelCount)
                            {
                                NextStepCommand.Execute(null);
                            }

                        }

                    }
                    else
                    {
                        ValidationMessage = "MAX SÉLECTION OPTION ATTEINT";
                    }
                }
                else
                {
                    ValidationMessage = "MAX SÉLECTION PRODUIT ATTEINT";
                }
                // Set even when a maximum message was shown, so CancelCommand then asks for
                // confirmation.
                HasChanges = true;
            }
        });
        public ICommand MinusSalesOrderDetailQtyCommand => new Command<ModifierSalesOrderDetailModel>((item) =>
        {
            if (item == null)
                return;
            ValidationMessage = null;
            item.Qty--;
            if (item.Qty < 0)
                item.Qty = 0;
            if (SelectedProductModifierModel.ProductModifier.ExtraUnitPrice != 0 && SelectedProductModifierModel.ProductModifier.IncludingQty != 0)
            {
                // Removes one surcharge. If the tapped item carried none, its DiscountValue goes
                // negative. The surcharge is then taken from the first choice holding at least one
                // ExtraUnitPrice, and the tapped item is reset to 0. Example: ExtraUnitPrice 0.5,
                // tapped item at 0 and another at 1.0. The tapped item briefly reads -0.5, the
                // other drops to 0.5, and the tapped item is set back to 0.
                if (SelectedProductModifierModel.ProductModifier.ExtraUnitPrice > 0)
                {
                    item.DiscountValue -= SelectedProductModifierModel.ProductModifier.ExtraUnitPrice;
                    if (item.DiscountValue < 0)
                    {
                        foreach (var m in SelectedProductModifierModel.ModifierSalesOrderDetailModels)
                        {
                            if (m.DiscountValue >= SelectedProductModifierModel.ProductModifier.ExtraUnitPrice)
                            {
                                m.DiscountValue -= SelectedProductModifierModel.ProductModifier.ExtraUnitPrice;
                                break;
                            }
                        }
                        item.DiscountValue = 0;
                    }
                }
                else if (SelectedProductModifierModel.ProductModifier.ExtraUnitPrice < 0)
                {
                    item.DiscountValue -= SelectedProductModifierModel.ProductModifier.ExtraUnitPrice;
                    if (item.DiscountValue > 0)
                    {
                        foreach (var m in SelectedProductModifierModel.ModifierSalesOrderDetailModels)
                        {
                            if (m.DiscountValue <= SelectedProductModifierModel.ProductModifier.ExtraUnitPrice)
                            {
                                m.DiscountValue -= SelectedProductModifierModel.ProductModifier.ExtraUnitPrice;
                                break;
                            }
                        }
                        item.DiscountValue = 0;
                    }
                }
            }
            RefreshStocks();
            CheckIfCompleted();
            Data.Model.RefreshTotalPrice();
            HasChanges = true;
        });

        /// <summary>
        /// When the dialog is already ready to finish, advancing from the header is refused with a
        /// hint to press the finish button. Otherwise it behaves like NextStepCommand.
        /// </summary>
        public ICommand NextStepFromHeaderCommand => new Command(() =>
        {
            if (!IsValidable)
                NextStepCommand.Execute(null);
            else
                DialogService.ShowToastAsync("CLIQUER SUR 'TERMINER' POUR VALIDER", EToastDuration.Long);
        });

        /// <summary>
        /// With nothing selected, it selects the first step. Otherwise it moves forward only if
        /// CheckIfCompleted passes, and on the last step it calls Valid. An incomplete step stays
        /// selected with its ValidationMessage shown.
        /// </summary>
        public ICommand NextStepCommand => new Command(() =>
        {
            if (SelectedProductModifierModel == null)
            {
                if (Data.Model.ProductModifierModels.Count > 0)
                    SelectedProductModifierModel = Data.Model.ProductModifierModels[0];
            }
            else
            {
                var index = Data.Model.ProductModifierModels.IndexOf(SelectedProductModifierModel);
                if (index < Data.Model.ProductModifierModels.Count - 1)
                {
                    if (CheckIfCompleted())
                    {
                        index++;
                        SelectedProductModifierModel = Data.Model.ProductModifierModels[index];
                    }
                }
                else
                {
                    if (CheckIfCompleted())
                    {
                        Valid();
                    }
                }
            }
        });
        /// <summary>
        /// Going back needs no completion. On the first step it only re-runs the check so the
        /// current message is shown.
        /// </summary>
        public ICommand PreviousStepCommand => new Command(() =>
        {
            if (SelectedProductModifierModel == null)
            {
                if (Data.Model.ProductModifierModels.Count > 0)
                    SelectedProductModifierModel = Data.Model.ProductModifierModels[0];
            }
            else
            {
                var index = Data.Model.ProductModifierModels.IndexOf(SelectedProductModifierModel);
                if (index > 0)
                {
                    index--;
                    SelectedProductModifierModel = Data.Model.ProductModifierModels[index];
                }
                else
                {
                    CheckIfCompleted();
                }
            }
        });
        /// <summary>
        /// Returns true without touching IsCompleted when there is no step or the step is not
        /// loaded yet. Otherwise the result is IsCompleted as set below. A nonzero ExtraUnitPrice
        /// lets totalQty pass GMaxSelCount, since the extra units are charged.
        /// </summary>
        bool CheckIfCompleted()
        {
            ValidationMessage = null;
            if (SelectedProductModifierModel == null)
                return true;
            if (!SelectedProductModifierModel.IsLoaded)
                return true;
            var totalQty = SelectedProductModifierModel.TotalQty;
            // The check below also runs after this block. When totalQty is at least GMinSelCount,
            // its assignment is the one that stays.
            if (SelectedProductModifierModel.ProductModifier.GMinSelCount == 0)
            {
                if (SelectedProductModifierModel.ProductModifier.GMaxSelCount < 0)
                {
                    SelectedProductModifierModel.IsCompleted = true;
                }
                else
                {
                    if (totalQty > SelectedProductModifierModel.ProductModifier.GMaxSelCount && SelectedProductModifierModel.ProductModifier.ExtraUnitPrice == 0)
                    {
                        ValidationMessage = $"IL FAUT CHOISIR MAXIMUM {SelectedProductModifierModel.ProductModifier.GMaxSelCount} PRODUIT(S)";
                        SelectedProductModifierModel.IsCompleted = false;
                    }
                    else
                    {
                        SelectedProductModifierModel.IsCompleted = true;
                    }
                }
            }
            // Example: GMinSelCount 2, GMaxSelCount 3. A totalQty of 1 gives the between-2-and-3
            // message, and 2 or 3 completes the step. A totalQty of 4 fails with the maximum
            // message unless ExtraUnitPrice is nonzero.
            if (totalQty >= SelectedProductModifierModel.ProductModifier.GMinSelCount)
            {
                if (SelectedProductModifierModel.ProductModifier.GMaxSelCount > 0 && totalQty > SelectedProductModifierModel.ProductModifier.GMaxSelCount && SelectedProductModifierModel.ProductModifier.ExtraUnitPrice == 0)
                {
                    ValidationMessage = $"IL FAUT CHOISIR MAXIMUM {SelectedProductModifierModel.ProductModifier.GMaxSelCount} PRODUIT(S)";
                    SelectedProductModifierModel.IsCompleted = false;
                }
                else
                {
                    SelectedProductModifierModel.IsCompleted = true;
                }
            }
            else
            {
                // The message depends on the upper bound. Exactly 1 asks for one product, above 1
                // gives the range, and 0 or a negative value (no maximum) asks for a minimum only.
                if (SelectedProductModifierModel.ProductModifier.GMaxSelCount == 1)
                {
                    ValidationMessage = $"IL FAUT CHOISIR {SelectedProductModifierModel.ProductModifier.GMinSelCount} PRODUIT";
                    SelectedProductModifierModel.IsCompleted = false;
                }
                else if (SelectedProductModifierModel.ProductModifier.GMaxSelCount > 1)
                {
                    ValidationMessage = $"IL FAUT CHOISIR ENTRE {SelectedProductModifierModel.ProductModifier.GMinSelCount} PRODUIT(S) ET  {SelectedProductModifierModel.ProductModifier.GMaxSelCount} PRODUIT(S)";
                    SelectedProductModifierModel.IsCompleted = false;
                }
                else
                {
                    ValidationMessage = $"IL FAUT CHOISIR MINIMUM {SelectedProductModifierModel.ProductModifier.GMinSelCount} PRODUIT(S)";
                    SelectedProductModifierModel.IsCompleted = false;
                }
            }

            return SelectedProductModifierModel.IsCompleted;
        }

        /// <summary>
        /// Captures the step at the start, so results arriving after the await update the step that
        /// was selected when the call began, even if the user has moved on. Any failure is
        /// swallowed: labels updated before it keep their new values, and the rest keep their old
        /// ones.
        /// </summary>
        public async void RefreshStocks()
        {
            var pmm = SelectedProductModifierModel;
            try
            {
                var productLineResults = await ASSalesOrderManager.GetProductLinesAsync(null);
                if (productLineResults.ProductLines != null)
                    foreach (var pl in productLineResults.ProductLines)
                    {
                        if (!pl.IsStockBinding)
                            continue;
                        // Only the first matching choice in the captured step is updated, although
                        // the count below covers the same product in every step.
                        var sodm = (from it in pmm.ModifierSalesOrderDetailModels where it.Product.ProductId == pl.ProductId select it).FirstOrDefault();
                        if (sodm != null && sodm.Product.IsStockBinding)
                        {
                            sodm.PendingOrdersQty = pl.PendingOrdersQty;
                            double wholeQty = 0;
                            foreach (var it in Data.Model.ProductModifierModels)
                            {
                                foreach (var itm in it.ModifierSalesOrderDetailModels)
                                {
                                    if (itm.Product.ProductId == pl.ProductId)
                                    {
                                        wholeQty += (itm.Qty * Data.Model.Qty);
                                    }
                                }
                            }

                            // Pending orders include what this dialog has already chosen. Example:
                            // server pending 5, the product chosen at 2 in one step and 1 in
                            // another, model Qty 2. wholeQty is then 6, so PendingOrdersQty
                            // becomes 11.
                            if (wholeQty != 0)
                                sodm.PendingOrdersQty = sodm.PendingOrdersQty.GetValueOrDefault() + (decimal)wholeQty;
                            sodm.QtyInStock = pl.QtyInStock;
                            sodm.OutOfStockAction = pl.OutOfStockAction;
                            // TopLeft shows "pending/remaining" or just the remaining quantity,
                            // both rounded to whole numbers by the "0" format. It is null when
                            // QtyInStock is unknown.
                            if (sodm.PendingOrdersQty != null && sodm.PendingOrdersQty != 0)
                                sodm.TopLeft = sodm.QtyInStock == null ? null : $"{sodm.PendingOrdersQty:0}/{sodm.RemainingQty.Value:0}";
                            else
                                sodm.TopLeft = sodm.QtyInStock == null ? null : $"{sodm.RemainingQty.Value:0}";
                        }
                    }
            }
            catch
            {
            }
        }
        /// <summary>
        /// async void, so callers cannot await it. At the first incomplete step it selects that
        /// step and re-runs the check so its message appears, then stops. Only when every step is
        /// complete does it report true through Callback, or close the dialog with true.
        /// </summary>
        async void Valid()
        {
            if (IsValidating)
                return;
            try
            {
                lock (this)
                {
                    IsValidating = true;
                }
                var isAllCompleted = true;
                foreach (var pmm in Data.Model.ProductModifierModels)
                {
                    if (!pmm.IsCompleted)
                    {
                        this.SelectedProductModifierModel = pmm;
                        isAllCompleted = false;
                        CheckIfCompleted();
                        break;
                    }
                }
                if (isAllCompleted)
                {
                    if (Callback != null)
                        Callback(true, this);
                    else
                        await NavigationService.CloseDialogAsync(true);


                }
            }
            finally
            {
                lock (this)
                {
                    IsValidating = false;
                }
            }
        }
        /// <summary>
        /// Asks for confirmation only when something was changed. The wording depends on whether
        /// SalesOrderDetailId has a value. Answering no keeps the dialog open.
        /// </summary>
        public ICommand CancelCommand => new Command(async () =>
        {
            if (HasChanges)
            {
                var message = "ABANDONNER L'AJOUT DE " + Data.Model.Name + "?";
                if (Data.Model.SalesOrderDetailId.HasValue)
                    message = "ANNULER LES MODIFICATIONS DE  " + Data.Model.Name;
                var dialogResult = await DialogService.ShowConfirmAsync(message, "CONFIRMATION", "OUI", "NON");
                if (dialogResult)
                {
                    if (Callback != null)
                        Callback(false, this);
                    else
                        await NavigationService.CloseDialogAsync(false);
                }
            }
            else

            {
                if (Callback != null)
                    Callback(false, this);
                else
                    await NavigationService.CloseDialogAsync(false);
            }
        });

        /// <summary>
        /// Input for the dialog: the order line with its modifier steps, plus a subtitle.
        /// </summary>
        public class DialogConfig
        {
            public SalesOrderDetailWithModifierModel Model { get; set; }
            public string SubTitle { get; set; }

            /// <summary>
            /// Rebuilds Model.AddInfo.Details in place and returns that same object, so earlier
            /// entries are discarded. Each choice with a nonzero quantity becomes one CompoElement
            /// entry with LevelInSet taken from its step's Index. Its parent id is copied from
            /// Model.SalesOrderDetailId, which may have no value.
            /// </summary>
            internal AddSalesOrderDetailInfo RecomputeAddInfo()
            {
                var result = Model.AddInfo;
                result.Details.Clear();
                foreach (var pmm in Model.ProductModifierModels)
                {
                    foreach (var itm in pmm.ModifierSalesOrderDetailModels)
                    {
                        if (itm.Qty != 0)
                        {
                            var set = new AddSalesOrderDetailInfo();
                            set.ForceNewSalesOrderDetail = true;
                            // Quantities scale with the line quantity and round to whole units
                            // away from zero. Example: itm.Qty 1 and Model.Qty 3 give 3, and a
                            // DiscountValue of 0.5 becomes 1.50 below, rounded to two decimals.
                            set.Qty = Math.Round((itm.Qty * Model.Qty), 0, MidpointRounding.AwayFromZero);
                            set.ProductId = itm.Product.ProductId;
                            set.UnitPrice = itm.UnitPrice;
                            set.DiscountValue = Math.Round((itm.DiscountValue * (decimal)Model.Qty), 2, MidpointRounding.AwayFromZero);
                            set.LevelInSet = pmm.Index;
                            set.ParentSalesOrderDetailId = Model.SalesOrderDetailId;
                            set.DetailType = DetailTypeFlags.CompoElement;
                            // The free flag, adjective and send status are carried over only when
                            // the choice has its own AddInfo. Otherwise they keep the new object's
                            // defaults.
                            if (itm.AddInfo != null)
                            {
                                set.IsFree = itm.AddInfo.IsFree;
                                set.Adjective1 = itm.AddInfo.Adjective1;
                                set.SendStatus = itm.AddInfo.SendStatus;
                            }
                            result.Details.Add(set);
                        }
                    }
                }
                return result;
            }
        }
    }
}
