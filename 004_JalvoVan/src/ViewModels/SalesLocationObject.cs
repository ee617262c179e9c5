using System.Collections.Generic;
using System.Linq;
using Brimera.Objects;
using JalvoVan.Models;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// One table of a room as the map dialogs draw it: the sales location item, its place on the
    /// plan and the active orders on it (matched by table id, or by name for an order with no
    /// table). A tap answers with ToSalesLocationItemResult().
    /// </summary>
    public class SalesLocationObject
    {
        public SalesLocationObject(SalesLocationItem salesLocationItem, SalesOrder[] salesOrders, bool isPortrait)
        {
            SalesLocationItem = salesLocationItem;
            SalesOrders = salesOrders;

            var salesOrder = salesOrders.FirstOrDefault();
            // A table with an order shows in orange with the first order's details; a free table
            // keeps its own colours.
            BackColor = salesOrder != null ? Color.Orange : ToColor(salesLocationItem.BackColor, Color.LightGray);
            ForeColor = salesOrder != null ? Color.Black : ToColor(salesLocationItem.ForeColor, Color.Black);
            if (salesOrder != null)
            {
                CustomerName = salesOrder.CustomerLoginInformation;
                GuestCount = salesOrders.Sum(it => it.GuestCount ?? 0);
                CurrentLevelSendStatus = salesOrder.CurrentLevelSendStatus;
                LastRequesteLevelToString = salesOrder.LastRequesteLevelToString;
                EditingPosMachineName = salesOrder.EditPosMachineName;
            }

            // In portrait the alternate position is used when the table has one.
            var hasAltPosition = salesLocationItem.AltLeft1.HasValue && salesLocationItem.AltTop1.HasValue;
            Bounds = isPortrait && hasAltPosition
                ? new Rectangle(salesLocationItem.AltLeft1.Value, salesLocationItem.AltTop1.Value, salesLocationItem.Width, salesLocationItem.Height)
                : new Rectangle(salesLocationItem.Left, salesLocationItem.Top, salesLocationItem.Width, salesLocationItem.Height);
        }

        public SalesLocationItem SalesLocationItem { get; }

        public SalesOrder[] SalesOrders { get; }

        public string Name => SalesLocationItem.Name;

        public Color BackColor { get; }

        public Color ForeColor { get; }

        public string CustomerName { get; }

        public int? GuestCount { get; }

        public int? CurrentLevelSendStatus { get; }

        public string LastRequesteLevelToString { get; }

        public string EditingPosMachineName { get; }

        /// <summary>
        /// Place and size on the plan (AbsoluteLayout.LayoutBounds).
        /// </summary>
        public Rectangle Bounds { get; }

        public SalesLocationItemResult ToSalesLocationItemResult()
        {
            var salesType = Appx.Instance.Ref.SalesTypes.SalesTypeCacheById.GetInstance(SalesLocationItem.SalesTypeId);
            return new SalesLocationItemResult
            {
                SalesLocationObjectId = SalesLocationItem.SalesLocationItemId,
                Name = SalesLocationItem.Name,
                SalesTypeName = salesType != null ? salesType.Name : null
            };
        }

        /// <summary>
        /// The tables of a room with the active orders on each, by name.
        /// </summary>
        internal static List<SalesLocationObject> GetSalesLocationObjects(SalesLocation salesLocation, SalesOrder[] activeSalesOrders, bool isPortrait)
        {
            if (salesLocation == null)
                return new List<SalesLocationObject>();

            var salesOrders = activeSalesOrders ?? new SalesOrder[0];
            return Appx.Instance.Ref.SalesLocationItems.SalesLocationItemCache.GetInstances()
                .Where(it => it.SalesLocationId == salesLocation.SalesLocationId)
                .OrderBy(it => it.Name)
                .Select(it => new SalesLocationObject(it, salesOrders.Where(so => so.SalesLocationItemId == it.SalesLocationItemId || (so.SalesLocationItemId == null && so.Name == it.Name)).ToArray(), isPortrait))
                .ToList();
        }

        private static Color ToColor(string color, Color defaultColor)
        {
            return string.IsNullOrEmpty(color) ? defaultColor : Color.FromHex(color);
        }
    }
}
