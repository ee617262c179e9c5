/*
 * Builds the list of product items shown on a product page. It starts with the items cached for
 * that page. If the page has a NameAlias1, it adds items generated from active products that are
 * not Epuise, filtered by the category and subcategory taken from that alias. The generated items
 * are laid out on a grid whose width is the configured column count. Lookup by id and the callback
 * form both go through this same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimera.ApplicationObjects;
using Brimera.Objects;

namespace JalvoVan.Models
{
	public static class ASProductItemManager
	{
		/// <summary>
		/// Scans the whole list linearly and returns null when no item matches.
		/// </summary>
		public static ProductItem GetProductItemById(Guid productItemId,Guid productPageId)
		{
			var items=GetProductItems(productPageId);
			foreach(var it in items) {
				if(it.ProductItemId==productItemId) return it;
			}
			return null;
		}
		public static List<ProductItem> GetProductItems(Guid productPageId)
		{			
			// Cached items come first and keep their stored rows and columns; generated items are
			// appended after them.
			var repose=new List<ProductItem>(Appx.Instance.Ref.ProductItems.ProductItemCache.GetInstance(productPageId));
	
			var productPage=ASProductPageManager.GetProductPage(productPageId);
			if(productPage!=null && !string.IsNullOrEmpty(productPage.NameAlias1)) {
				var productCategoryName=ProductPage.GetProductCategory(productPage.NameAlias1);
				var productSubCategoryName=ProductPage.GetProductSubCategory(productPage.NameAlias1);
				var products=Appx.Instance.Ref.Products.ProductCache.GetInstances().Where(it=>it.IsActive && it.ProductStatus!=EProductStatus.Epuise);
				if(!string.IsNullOrEmpty(productCategoryName)) products=products.Where(it=>it.ProductCategoryName==productCategoryName);
				if(!string.IsNullOrEmpty(productSubCategoryName)) products=products.Where(it=>it.ProductSubCategoryName==productSubCategoryName);
				// Sorting by category, then subcategory, then name keeps each subcategory
				// contiguous, which the grid layout relies on to start new rows.
				products=
					products
						.OrderBy(it=>it.ProductCategoryName).ThenBy(it=>it.ProductSubCategoryName)
						.ThenBy(it=>it.Name);

				var columns=ASPrimarySystemConfigurationStateManager.GetProductPageOptionsManager().ProductPageOptions.ProductPageColumns;
				repose.AddRange(ProductsToProductItems(products, productPageId, columns));
			}

			return repose;
		}
		/// <summary>
		/// Runs synchronously and always passes a null exception.
		/// </summary>
		public static void GetProductItems(Action<IEnumerable<ProductItem>,System.Exception> callback,Guid productPageId)
		{
			callback(GetProductItems(productPageId),null);
		}

		public static List<ProductItem> ProductsToProductItems(IEnumerable<Product> products,Guid productPageId,int columnCount)
		{
			var repose=new List<ProductItem>();
			string sbcup=null;
			int row=0;
			int column=0;
			foreach(var product in products) {
				if(sbcup==null) {
					sbcup=product.ProductSubCategoryName;
				} else {
					// A new subcategory starts on a fresh row unless the current row is still
					// empty. With 3 columns, four A products take (0,0), (0,1), (0,2) and (1,0),
					// so the next B product goes to (2,0).
					if(sbcup!=product.ProductSubCategoryName) {
						if(column>0)
							row++;
						column=0;
						sbcup=product.ProductSubCategoryName;
					}
				}
				var it=ProductToProductItem(product,productPageId,row,column);
				column++;
				if(column>=columnCount) {
					row++;
					column=0;
				}
				repose.Add(it);
			}
			return repose;
		}
		public static ProductItem ProductToProductItem(Product product,Guid productPageId,int row,int column)
		{
			var repose=new ProductItem();
			// A new id is made on every call, so generated items cannot be found by id in a later
			// call.
			repose.ProductItemId=System.Guid.NewGuid();
			repose.ProductId=product.ProductId;
			repose.ProductPageId=productPageId;
			repose.Row=row;
			repose.Column=column;
			repose.xModifiedDate=SystemConfig.ServerDateTimeNow;
			return repose;
		}
	}
}
