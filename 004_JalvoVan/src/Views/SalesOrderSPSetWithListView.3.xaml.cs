/*
 * Switches the product code and release quantity set-detail fields of a sales order between
 * read-only and editable, and declares a nested view that keeps a reference to this page together
 * with one of three model content kinds.
 */
using Brimera.ApplicationObjects;
using System.ComponentModel;
using Brimera.ApplicationObjects.Business;
using Brimera.Objects;
using Brimera.Common;
using Xamarin.Forms;
using JalvoVan.Data;
using JalvoVan.DataServices;
using JalvoVan.Models;
using JalvoVan.Utils;

namespace JalvoVan.Views
{
    [DesignTimeVisible(false)]
    public partial class SalesOrderSPSetWithListView : ContentPage
    {

        #region Commands
        public void SPMakeReadOnly(Brimera.ApplicationObjects.Business.IBusinessBaseObject obj)
        {
            // The match is on the runtime type's simple name, so only an object whose class is
            // named exactly SalesOrder is changed; any other name, including a derived class,
            // falls through to default untouched.
            switch (obj.GetType().Name)
            {
              case "SalesOrder":
                (obj as SalesOrder).SP_SetDetail_ProductCode.MakeReadOnly();
                (obj as SalesOrder).SP_SetDetail_ReleaseQty.MakeReadOnly();
                break;
              default:
                break;
            }
        }

        /// <summary>
        /// Mirrors SPMakeReadOnly on the same two fields, so one call undoes the other.
        /// </summary>
        public void SPUnmakeReadOnly(Brimera.ApplicationObjects.Business.IBusinessBaseObject obj)
        {
            switch (obj.GetType().Name)
            {
              case "SalesOrder":
                (obj as SalesOrder).SP_SetDetail_ProductCode.CancelReadOnly();
                (obj as SalesOrder).SP_SetDetail_ReleaseQty.CancelReadOnly();
                break;
              default:
                break;
            }
        }
        #endregion // Commands

        #region Wrapper Content Handling
        public enum WrapperContentTypeEnum
        {
            MODEL_PERSON,
            MODEL_CUSTOMER_SUPPLIER,
            MODEL_COMPANY
        }

        private class HeaderModelWrapper : Xamarin.Forms.View
        {
            SalesOrderSPSetWithListView mParent;
            WrapperContentTypeEnum mType;

            /// <summary>
            /// Only stores the owning page and content kind; no drawing or layout is defined here.
            /// </summary>
            public HeaderModelWrapper(SalesOrderSPSetWithListView parent, WrapperContentTypeEnum type)
            {
                mParent = parent;
                mType = type;
            }
        }
        #endregion // Wrapper Content Handling
    }
}
