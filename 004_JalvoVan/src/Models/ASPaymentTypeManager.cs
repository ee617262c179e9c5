/*
 * Selects which payment types from the Appx reference caches a sale may offer.
 * GetUsablePaymentTypes puts the ESP type first and fills the rest either from the configured
 * selection or from the cache, filtering with IsUsable. GetCustomPaymentTypes narrows that list
 * further by the comma-separated names in settings. The remaining helpers look types up by id, by
 * name or by Type text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimera.Objects;
using JalvoVan.Services;
using JalvoVan.Services.Settings;
using JalvoVan.ViewModels.Base;

namespace JalvoVan.Models
{
    public class ASPaymentTypeManager
    {
        private static ISettingsService _SettingsService;

        #region Constructor
        static ASPaymentTypeManager()
        {
            _SettingsService = ViewModelLocator.Resolve<ISettingsService>();
        }
        #endregion

        /// <summary>
        /// ESP is inserted at index 0 and skipped everywhere else, so it appears once, at the head.
        /// With activeOnly and no configured selection, the result is the active types minus AVOIR,
        /// BON_CADEAU, BON_FID and unusable ones. With a selection, its order is kept and only ESP
        /// and unusable ids are dropped, without checking IsActive: [X, ESP_Id, PER_Id] gives [ESP,
        /// X]. Without activeOnly, every cached type, inactive ones included, passes through the
        /// same ESP and IsUsable filter.
        /// </summary>
        public static List<PaymentType> GetUsablePaymentTypes(bool activeOnly)
        {
            var ptESP = Appx.Instance.Ref.PaymentTypes.PaymentTypeCacheById.GetInstance(PaymentType.ESP_Id);

            var includedPaymentTypes = new List<PaymentType>();
            if (activeOnly)
            {
                var selectedPaymentTypes = ASPrimarySystemConfigurationStateManager.GetPaymentTypeOptionsManager().PaymentTypeOptions.SelectedPaymentTypeIds;
                if (selectedPaymentTypes == null || selectedPaymentTypes.Count == 0)
                {
                    var results = new List<PaymentType>();
                    var pts = Appx.Instance.Ref.PaymentTypes.PaymentTypeCacheById.GetInstances();
                    foreach (var pt in pts.Where(pt => pt.IsActive))
                    {
                        if (pt.PaymentTypeId == PaymentType.ESP_Id) continue;
                        if (pt.PaymentTypeId == PaymentType.AVOIR_Id) continue;
                        if (pt.PaymentTypeId == PaymentType.BON_CADEAU_Id) continue;
                        if (pt.PaymentTypeId == PaymentType.BON_FID_Id) continue;
                        if (ASPaymentTypeManager.IsUsable(pt.PaymentTypeId)) results.Add(pt);
                    }
                    results.Insert(0, ptESP);
                    includedPaymentTypes = results;
                }
                else
                {
                    var results = new List<PaymentType>();
                    foreach (var id in selectedPaymentTypes)
                    {
                        if (id == PaymentType.ESP_Id) continue;
                        if (ASPaymentTypeManager.IsUsable(id)) results.Add(Appx.Instance.Ref.PaymentTypes.PaymentTypeCacheById.GetInstance(id));
                    }
                    results.Insert(0, ptESP);
                    includedPaymentTypes = results;
                }
            }
            else
            {
                var results = new List<PaymentType>();
                var pts = Appx.Instance.Ref.PaymentTypes.PaymentTypeCacheById.GetInstances();
                foreach (var pt in pts)
                {
                    if (pt.PaymentTypeId == PaymentType.ESP_Id) continue;
                    if (ASPaymentTypeManager.IsUsable(pt.PaymentTypeId)) results.Add(pt);
                }
                results.Insert(0, ptESP);
                includedPaymentTypes = results;
            }
            return includedPaymentTypes;
        }

        /// <summary>
        /// The six listed ids are never offered; every other id, including unknown ones, counts as
        /// usable.
        /// </summary>
        public static bool IsUsable(Guid paymentTypeId)
        {
            if (paymentTypeId == PaymentType.CL_Id) return false;
            if (paymentTypeId == PaymentType.A_FACTURER_Id) return false;
            if (paymentTypeId == PaymentType.AJUST_CL_Id) return false;
            if (paymentTypeId == PaymentType.PER_Id) return false;
            if (paymentTypeId == PaymentType.EXCD_Id) return false;
            if (paymentTypeId == PaymentType.AN_Id) return false;
            return true;
        }

        /// <summary>
        /// Reports whether another payment type already uses value as its Type. The comparison is
        /// current-culture and case-insensitive, and it covers all types, inactive ones included.
        /// The type with self's id is ignored, so a type never clashes with itself; self must not
        /// be null.
        /// </summary>
        public static bool IsExists(string value, PaymentType self)
        {
            bool result = false;
            foreach (PaymentType item in GetPaymentTypes())
            {
                if (item.Type.Equals(value, StringComparison.CurrentCultureIgnoreCase) && item.PaymentTypeId != self.PaymentTypeId)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        public static IEnumerable<PaymentType> GetPaymentTypes(bool activeOnly = false)
        {
            if (activeOnly)
            {
                // The active filter is a deferred Where, evaluated again each time the result is
                // enumerated.
                return Appx.Instance.Ref.PaymentTypes.PaymentTypeCacheById.GetInstances().Where(pt=>pt.IsActive);
            }
            else
            {
                return Appx.Instance.Ref.PaymentTypes.PaymentTypeCacheById.GetInstances();
            }
        }

        internal static PaymentType GetPaymentTypeByCode(string type)
        {
            // Returns null when the name is not in the cache.
            if (Appx.Instance.Ref.PaymentTypes.PaymentTypeCacheByName.Contains(type)) return Appx.Instance.Ref.PaymentTypes.PaymentTypeCacheByName.GetInstance(type);
            return null;
        }

        internal static List<PaymentType> GetCustomPaymentTypes()
        {
            // With no CSV setting, the usable active list is returned as is. Names are matched
            // exactly as split, without trimming, so "A, B" looks up " B". A name is kept only if
            // it is found and is also in the usable list, in CSV order with repeats kept. If none
            // survive, the usable list is returned instead.
            string csv = _SettingsService.CustomPaymentTypes;
            var libres = ASPaymentTypeManager.GetUsablePaymentTypes(true);
            if (string.IsNullOrEmpty(csv)) return libres;

            List<PaymentType> customPaymentTypes = new List<PaymentType>();
            string[] custompaymentTypeNames = csv.Split(new Char[] { ',' });
            if (custompaymentTypeNames.Length > 0)
            {
                foreach (var typeName in custompaymentTypeNames)
                {
                    if (Appx.Instance.Ref.PaymentTypes.PaymentTypeCacheByName.Contains(typeName))
                    {
                        var cpt = Appx.Instance.Ref.PaymentTypes.PaymentTypeCacheByName.GetInstance(typeName);
                        if (cpt != null && libres.Contains(cpt)) customPaymentTypes.Add(cpt);
                    }
                }
            }
            if (customPaymentTypes.Count == 0) customPaymentTypes.AddRange(libres);
            return customPaymentTypes;
        }
    }
}
