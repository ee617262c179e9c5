/*
 * Picks a data template per bound item: instances of Brimera.Objects.SalesLocationItemResult get
 * one template, and any other item gets the other template.
 */
using Acr.UserDialogs;
using Brimera.ApplicationObjects;
using Brimera.Common;
using Brimera.Objects;
using JalvoVan.Models;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    public partial class SalesOrderMapDialogView : ContentPage
    {
    }

    public class SalesLocationObjectSelector : DataTemplateSelector
    {
        public DataTemplate SalesLocationObject { get; set; }
        public DataTemplate SalesLocationItemResult { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The type test is false for null, so a null item falls to the second template.
            if (item is Brimera.Objects.SalesLocationItemResult)
            {
                return SalesLocationItemResult;
            }
            else
            {

                // If this property was never assigned, null is returned.
                return SalesLocationObject;

            }
        }
    }
}
