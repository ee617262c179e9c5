/*
 * Chooses which sales types the device offers by matching the comma-separated DefaultSalesTypeName
 * setting against the sales-type caches. GetDefaultSalesType takes the first configured name and
 * falls back to "DIR" when the setting is empty or the name is not cached. GetDefaultSalesTypes
 * keeps each configured name that is both cached and among the pad types from GetSalesTypesForPad,
 * and falls back to the single default type.
 */
using System;
using System.Linq;
using Brimera.Objects;
using JalvoVan.Services.Settings;
using JalvoVan.ViewModels.Base;
using System.Collections.Generic;

namespace JalvoVan.Models
{
    public static class ASSalesTypeManager
    {
        static ISettingsService _SettingsService;

        static ASSalesTypeManager() {
            _SettingsService  = ViewModelLocator.Resolve<ISettingsService>();
        }

        public static SalesType GetDefaultSalesType() {
            var salesTypeName = _SettingsService.DefaultSalesTypeName;
            if (string.IsNullOrEmpty(salesTypeName)) salesTypeName = "DIR";
            else {
                // Only the first entry is used, so "BAR,TER" gives "BAR". Entries are not trimmed.
                var components = salesTypeName.Split(new char[]{','});
                if (components.Length > 0) {
                    var salesType = components.First();
                    salesTypeName = salesType;
                } else {
                    salesTypeName = "DIR";
                }
            }
            if (Appx.Instance.Ref.SalesTypes.SalesTypeCacheByName.Contains(salesTypeName)) {
                return Appx.Instance.Ref.SalesTypes.SalesTypeCacheByName.GetInstance(salesTypeName);
            }
            else {
                // Reached when the configured name is not in the by-name cache; the lookup then
                // uses "DIR" instead.
                salesTypeName = "DIR";
                return Appx.Instance.Ref.SalesTypes.SalesTypeCacheByName.GetInstance(salesTypeName);
            }
        }

        public static SalesType[] GetDefaultSalesTypes() {
            var salesTypeName = _SettingsService.DefaultSalesTypeName;

            // Pas de configuration de settings alors on prend le type de vente par défaut
            if (string.IsNullOrEmpty(salesTypeName)) {
                return new SalesType[]{GetDefaultSalesType()};
            }

            // Sinon on prend la liste des SalesType des écrans
            var allowedSalesTypes = GetSalesTypesForPad();
            List<SalesType> result = new List<SalesType>();

            // Entries are matched as written, without trimming, so "BAR, TER" looks up " TER" with
            // its leading space.
            var components = salesTypeName.Split(new char[]{','});
            if (components.Length > 0) {
                foreach (var c in components) {
                    if (Appx.Instance.Ref.SalesTypes.SalesTypeCacheByName.Contains(c)) {
                        var salesType = Appx.Instance.Ref.SalesTypes.SalesTypeCacheByName.GetInstance(c);
                        // A name is kept only if it is cached and its type is among the pad types,
                        // so "DIR,XYZ" with XYZ uncached yields DIR alone.
                        if (salesType != null && allowedSalesTypes.Contains(salesType)) result.Add(salesType);
                    }
                }
            }
            // If no entry survives, the default type is added, so the returned array always has at
            // least one element.
            if (result.Count == 0) result.Add(GetDefaultSalesType());

            return result.ToArray();
        }

        public static SalesType[] GetSalesTypesForPad() {
            List<SalesType> result = new List<SalesType>();
            foreach (var e in Appx.Instance.Ref.SalesTypes.SalesTypeCacheById.GetInstances()) {
                // Pad types are chosen by Code, not Name, from the by-id cache; only these four
                // codes qualify.
                if ((e.Code == "DIR") ||
                    (e.Code == "BAR") ||
                    (e.Code == "SP") ||
                    (e.Code == "TER")) result.Add(e);
            }
            return result.ToArray();
        }

        internal static SalesType GetSalesTypeByName(string salesTypeName) {
            return Appx.Instance.Ref.SalesTypes.SalesTypeCacheByName.GetInstance(salesTypeName);
        }        
    }
}
