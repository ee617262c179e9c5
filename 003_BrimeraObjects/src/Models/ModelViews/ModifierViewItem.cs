/*
 * Row wrapper that tags an order detail, and optionally one of its modifier lines, with a kind, so
 * that a single list can show both.
 */
using System;

namespace Brimera.Objects.Models.ModelViews
{
    public class ModifierViewItem
    {
        public ModifierViewItem(SalesOrderDetailWithModifierModel model, EModifierViewItemType type, ModifierSalesOrderDetailModel modifierSalesOrderDetail)
        {
            Type = type;
            Model = model;
            ModifierSalesOrderDetail = modifierSalesOrderDetail;
        }

        public EModifierViewItemType Type { get; set; }
        /// <summary>
        /// Both flags are read from Type each time, so they follow later changes to Type; the
        /// constructor stores its three arguments as given.
        /// </summary>
        public bool IsSalesOrderDetail { get => Type == EModifierViewItemType.SalesOrderDetail; }
        public bool IsModifierSalesOrderDetail { get => Type == EModifierViewItemType.ModifierSalesOrderDetail; }
        public SalesOrderDetailWithModifierModel Model { get; set; }
        public ModifierSalesOrderDetailModel ModifierSalesOrderDetail { get; set; }
    }
}
