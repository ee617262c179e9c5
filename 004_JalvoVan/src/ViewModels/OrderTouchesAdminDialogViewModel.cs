/*
 * Loads the saved display positions of the order-screen buttons onto shared static button objects,
 * lets the user reorder them in a list, and saves the new positions to SettingsService when
 * validated. The constructor copies nine stored positions onto the statics and builds Items sorted
 * by Position. Moving an item up or down reorders Items and renumbers every button's Position from
 * 0 in list order. Those writes go straight to the static instances, which any other reader of
 * SalesOrderButtons shares. ValidCommand then copies the nine positions to SettingsService and
 * reports success through Callback.
 */
using Brimera.Common;
using JalvoVan.ViewModels.Base;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    public class OrderTouchesAdminDialogViewModel : DialogViewModelBase<OrderTouchesAdminDialogViewModel>
    {
        public OrderTouchesAdminDialogViewModel()
        {
            // Empty1Command and Empty2Command get no stored position here. They keep their current
            // Position, which is 10 and 11 unless an earlier move renumbered them.
            SalesOrderButtons.RemoveSalesOrderDetailCommand.Position = SettingsService.RemoveSalesOrderDetailCommandPosition;
            SalesOrderButtons.AddSalesOrderDetailCommand.Position = SettingsService.AddSalesOrderDetailCommandPosition;
            SalesOrderButtons.EditAdjectivesCommand.Position = SettingsService.EditAdjectivesCommandPosition;
            SalesOrderButtons.AddLevelCommand.Position = SettingsService.AddLevelCommandPosition;
            SalesOrderButtons.MoveToPreviousLevelCommand.Position = SettingsService.MoveToPreviousLevelCommandPosition;
            SalesOrderButtons.MoveToNextLevelCommand.Position = SettingsService.MoveToNextLevelCommandPosition;
            SalesOrderButtons.EditSideDishSalesOrderDetailCommand.Position = SettingsService.EditSideDishSalesOrderDetailPosition;
            SalesOrderButtons.FreeSalesOrderDetailCommand.Position = SettingsService.FreeSalesOrderDetailCommandPosition;
            SalesOrderButtons.ComposeCommand.Position=SettingsService.ComposeCommandPosition;
            // OrderBy is a stable sort, so buttons with equal positions keep their order from All.
            // For example, if two stored positions are both 3, the one listed first in All comes
            // first. The declared defaults skip 4 (0 to 3, then 5 to 11), and that gap closes only
            // after the first move renumbers everything.
            Items = new ObservableCollection<SalesOrderButton>(from it in SalesOrderButtons.All orderby it.Position select it);
            // All always returns eleven buttons, so Items is never empty and index 0 exists.
            SelectedItem = Items[0];
        }
        ObservableCollection<SalesOrderButton> _Items;
        public ObservableCollection<SalesOrderButton> Items
        {
            get => _Items;
            set => SetProperty(ref _Items, value);
        }
        SalesOrderButton _SelectedItem;
        public SalesOrderButton SelectedItem
        {
            get => _SelectedItem;
            set => SetProperty(ref _SelectedItem, value);
        }
        /// <summary>
        /// The property builds a new Command on every read. The lambda reads SelectedItem and Items
        /// when it runs, not when the command is created.
        /// </summary>
        public ICommand DownPositionCommand => new Command(()=>{
                if(SelectedItem != null)
                {
                    // The list index is used for the move, since Position may differ from it
                    // until every item has been renumbered from 0 in list order.
                    if (Items.IndexOf(SelectedItem) < Items.Count -1)
                    {
                        // Example with eleven items: selecting index 2 removes it and reinserts it
                        // at 3. The loop then sets Positions 0 to 10, so the saved order matches
                        // the list.
                        var itm = SelectedItem;
                        var pos = Items.IndexOf(itm);
                        Items.Remove(itm);
                        Items.Insert(pos + 1, itm);
                        var index = 0;
                        foreach (var i in Items)
                        {
                            // Every item is renumbered, not just the two that swapped. This turns
                            // any gaps or duplicates left from the stored settings into a dense
                            // 0-based sequence.
                            i.Position = index;
                            index++;
                        }
                    }
                }
            });
        public ICommand UpPositionCommand => new Command(()=>{
                if(SelectedItem != null)
                {
                    // Index 0 cannot move up, so the first item stays in place. The renumbering
                    // below works the same way as in DownPositionCommand.
                    if (Items.IndexOf(SelectedItem)>0)
                    {
                        var itm = SelectedItem;
                        var pos = Items.IndexOf(itm);
                        Items.Remove(itm);
                        Items.Insert(pos - 1, itm);
                        var index = 0;
                        foreach (var i in Items)
                        {
                            i.Position = index;
                            index++;
                        }
                    }
                }
            });
        public override void OnAppearing()
        {
            
        }

        /// <summary>
        /// Only the nine buttons loaded in the constructor are saved. Empty1 and Empty2 get new
        /// positions in memory when moved, but those are not written to SettingsService. Callback
        /// receives true and this view model; when Callback is null, nothing further happens here.
        /// </summary>
        public ICommand ValidCommand => new Command(()=>{
            SettingsService.AddSalesOrderDetailCommandPosition = SalesOrderButtons.AddSalesOrderDetailCommand.Position;
            SettingsService.EditAdjectivesCommandPosition = SalesOrderButtons.EditAdjectivesCommand.Position;
            SettingsService.RemoveSalesOrderDetailCommandPosition = SalesOrderButtons.RemoveSalesOrderDetailCommand.Position;
            SettingsService.AddLevelCommandPosition = SalesOrderButtons.AddLevelCommand.Position;
            SettingsService.EditSideDishSalesOrderDetailPosition  = SalesOrderButtons.EditSideDishSalesOrderDetailCommand.Position;
            SettingsService.MoveToPreviousLevelCommandPosition = SalesOrderButtons.MoveToPreviousLevelCommand.Position;
            SettingsService.MoveToNextLevelCommandPosition = SalesOrderButtons.MoveToNextLevelCommand.Position;
            SettingsService.FreeSalesOrderDetailCommandPosition = SalesOrderButtons.FreeSalesOrderDetailCommand.Position;
            SettingsService.ComposeCommandPosition = SalesOrderButtons.ComposeCommand.Position;
            Callback?.Invoke(true, this);
        });
    }
   
    /// <summary>
    /// Holds the order-screen buttons as static instances. A Position set anywhere is therefore
    /// seen by every reader, including the next dialog instance.
    /// </summary>
    public class SalesOrderButtons
    {
        public static SalesOrderButton AddSalesOrderDetailCommand = new SalesOrderButton {Code = "AddSalesOrderDetail", Name = "AddSalesOrderDetail" , ImageSource = "ic_exposure_plus_1_white_36dp.png" , Position = 0};
        public static SalesOrderButton RemoveSalesOrderDetailCommand = new SalesOrderButton { Code = "RemoveSalesOrderDetail", Name = "RemoveSalesOrderDetail" , ImageSource = "ic_exposure_neg_1_white_36dp.png" , Position = 1};
        public static SalesOrderButton EditAdjectivesCommand = new SalesOrderButton { Code="EditAdjectives", Name="EditAdjectives",  ImageSource = "ic_insert_comment_white_36dp.png" , Position = 2};
        public static SalesOrderButton AddLevelCommand = new SalesOrderButton { Code = "AddLevel", Name = "AddLevel" , ImageSource = "ic_arrow_forward_white_36dp.png" , Position = 3};
        public static SalesOrderButton MoveToPreviousLevelCommand = new SalesOrderButton { Code = "MoveToPreviousLevel", Name = "MoveToPreviousLevel" , ImageSource = "ic_vertical_align_top_white_36dp.png" , Position = 5};
        public static SalesOrderButton MoveToNextLevelCommand = new SalesOrderButton { Code = "MoveToNextLevel", Name = "MoveToNextLevel" , ImageSource = "ic_vertical_align_bottom_white_36dp.png" , Position = 6};
        public static SalesOrderButton EditSideDishSalesOrderDetailCommand = new SalesOrderButton { Code = "EditSideDishSalesOrderDetail", Name = "EditSideDishSalesOrderDetail" , ImageSource = "ic_add_to_photos_white_36dp.png" , Position = 7};
        public static SalesOrderButton FreeSalesOrderDetailCommand = new SalesOrderButton { Code = "FreeSalesOrderDetail", Name = "FreeSalesOrderDetail" , ImageSource = "ic_border_all_white_36dp.png" , Position = 8};
        public static SalesOrderButton ComposeCommand = new SalesOrderButton { Code = "Compose", Name = "Compose" , ImageSource = "ic_extension_white_36dp.png" , Position = 9};
        public static SalesOrderButton Empty1Command= new SalesOrderButton { Code = "Empty1" , Name = "Empty1" , Position = 10};
        public static SalesOrderButton Empty2Command = new SalesOrderButton { Code = "Empty2" , Name = "Empty2" , Position = 11};
    
        /// <summary>
        /// Builds a new array on each read, always over the same eleven static objects. Sorting or
        /// reordering the array never changes which instances get edited.
        /// </summary>
        public static SalesOrderButton[] All
        {
            get
            {
                return new SalesOrderButton[]{
                    AddSalesOrderDetailCommand,
                    RemoveSalesOrderDetailCommand,
                    EditAdjectivesCommand,
                    AddLevelCommand,
                    MoveToPreviousLevelCommand,
                    MoveToNextLevelCommand,
                    EditSideDishSalesOrderDetailCommand,
                    FreeSalesOrderDetailCommand,
                    ComposeCommand,
                    Empty1Command,
                    Empty2Command
                };
            }
        }
    }
}
