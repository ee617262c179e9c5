/*
 * Supplies the typed managers that wrap the business entity's configuration entries. Each getter
 * finds the entry for its item code that applies to the whole entity, where PosMachineId equals
 * Guid.Empty, and wraps it. Most getters cache the manager on Appx.Instance.Ref so every later
 * call shares one instance; the cart machine and cash fund getters build a new one each time. When
 * no entry exists, the manager wraps an unsaved entry carrying only the code, so callers always
 * receive a manager rather than null.
 */
using Brimera.Objects;
using System.Linq;

namespace JalvoVan.Models
{
    public static class ASPrimarySystemConfigurationStateManager
    {
        /// <summary>
        /// Built on the first call and kept on Ref. Later calls return that instance even if the
        /// configuration states list has changed since.
        /// </summary>
        public static FunctionSecuritySystemConfigurationStateManager GetFunctionSecurityManager()
        {
            if (Appx.Instance.Ref.S_FunctionSecurityManager == null)
            {
                SystemConfigurationState systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.FunctionSecurityManager);

                Appx.Instance.Ref.S_FunctionSecurityManager = new FunctionSecuritySystemConfigurationStateManager(systemConfigurationState);
            }
            return Appx.Instance.Ref.S_FunctionSecurityManager;
        }

        /// <summary>
        /// Not cached: each call reads the current entry and returns a new manager, so two callers
        /// never share one.
        /// </summary>
        public static CartMachineSystemConfigurationStateManager GetCartMachineManager()
        {
            SystemConfigurationState systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.CartMachineManager);
            return new CartMachineSystemConfigurationStateManager(systemConfigurationState);
        }

        /// <summary>
        /// Also rebuilt on every call over the latest entry, unlike the cached getters around it.
        /// </summary>
        public static CashFundConfigurationStateManager GetCashFundManager()
        {
            SystemConfigurationState systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.CashFund);
            return new CashFundConfigurationStateManager(systemConfigurationState);
        }

        /// <summary>
        /// Cached on Ref after the first call, like the function security manager.
        /// </summary>
        public static ProductPageConfigurationStateManager GetProductPageOptionsManager()
        {
            if (Appx.Instance.Ref.S_ProductPageOptionsManager == null)
            {
                SystemConfigurationState systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.ProductPage);

                Appx.Instance.Ref.S_ProductPageOptionsManager = new ProductPageConfigurationStateManager(systemConfigurationState);
            }
            return Appx.Instance.Ref.S_ProductPageOptionsManager;
        }

        /// <summary>
        /// Cached on Ref after the first call; the entry is read only once.
        /// </summary>
        public static MapConfigurationStateManager GetMapManager()
        {
            if (Appx.Instance.Ref.S_MapManager == null)
            {
                SystemConfigurationState systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.Map);

                Appx.Instance.Ref.S_MapManager = new MapConfigurationStateManager(systemConfigurationState);
            }
            return Appx.Instance.Ref.S_MapManager;
        }

        /// <summary>
        /// Cached on Ref after the first call; the entry is read only once.
        /// </summary>
        public static PaymentTypeOptionsConfigurationStateManager GetPaymentTypeOptionsManager()
        {
            if (Appx.Instance.Ref.S_PaymentTypeOptionsManager == null)
            {
                SystemConfigurationState systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.PaymentTypeOptions);

                Appx.Instance.Ref.S_PaymentTypeOptionsManager = new PaymentTypeOptionsConfigurationStateManager(systemConfigurationState);
            }
            return Appx.Instance.Ref.S_PaymentTypeOptionsManager;
        }

        /// <summary>
        /// Cached in S_GlobalDiscountVoucherSystem1Manager and built from the
        /// GlobalDiscountVoucherSystem1 item.
        /// </summary>
        public static GlobalDiscountVoucherSystemConfigurationStateManager GetGlobalDiscountVoucherSystem1Manager()
        {
            if (Appx.Instance.Ref.S_GlobalDiscountVoucherSystem1Manager == null)
            {
                SystemConfigurationState systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.GlobalDiscountVoucherSystem1);

                Appx.Instance.Ref.S_GlobalDiscountVoucherSystem1Manager = new GlobalDiscountVoucherSystemConfigurationStateManager(systemConfigurationState);
            }
            return Appx.Instance.Ref.S_GlobalDiscountVoucherSystem1Manager;
        }

        /// <summary>
        /// Cached on Ref after the first call; the entry is read only once.
        /// </summary>
        public static SalesTypeOptionsConfigurationStateManager GetSalesTypeOptionsManager()
        {
            if (Appx.Instance.Ref.S_SalesTypeOptionsManager == null)
            {
                SystemConfigurationState systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.SalesTypeOptions);

                Appx.Instance.Ref.S_SalesTypeOptionsManager = new SalesTypeOptionsConfigurationStateManager(systemConfigurationState);
            }
            return Appx.Instance.Ref.S_SalesTypeOptionsManager;
        }

        /// <summary>
        /// Takes the first matching entry and ignores entries bound to a specific machine. With
        /// none, it returns a new entry holding only the code and does not add it to the list. A
        /// null Ref or states list makes this throw; the getters further down catch that, the ones
        /// above do not.
        /// </summary>
        private static SystemConfigurationState GetSystemConfigurationStateByCode(SystemConfigurationItem systemConfigurationItem)
        {
            SystemConfigurationState result = Appx.Instance.Ref.BusinessEntitySystemConfigurationStates.Where(it => it.SystemConfigurationItemCode == systemConfigurationItem.Code && it.PosMachineId == System.Guid.Empty).FirstOrDefault();
            if (result == null)
            {
                result = new SystemConfigurationState();
                result.SystemConfigurationItemCode = systemConfigurationItem.Code;
            }

            return result;
        }

        /// <summary>
        /// Every kitchen and bar printer getter uses this same manager type and pattern. Only the
        /// item code and the Ref slot differ: kitchen printer 1 reads KitchenPrinter1Options and
        /// caches in S_KitchenPrinter1OptionsManager.
        /// </summary>
        public static GlobalPreparationOptionsSystemConfigurationStateManager GetKitchenPrinter1OptionsManager()
        {
            if (Appx.Instance.Ref.S_KitchenPrinter1OptionsManager == null)
            {
                SystemConfigurationState systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.KitchenPrinter1Options);

                Appx.Instance.Ref.S_KitchenPrinter1OptionsManager = new GlobalPreparationOptionsSystemConfigurationStateManager(systemConfigurationState);
            }
            return Appx.Instance.Ref.S_KitchenPrinter1OptionsManager;
        }

        /// <summary>
        /// Kitchen printer 2: KitchenPrinter2Options, cached in S_KitchenPrinter2OptionsManager.
        /// </summary>
        public static GlobalPreparationOptionsSystemConfigurationStateManager GetKitchenPrinter2OptionsManager()
        {
            if (Appx.Instance.Ref.S_KitchenPrinter2OptionsManager == null)
            {
                SystemConfigurationState systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.KitchenPrinter2Options);

                Appx.Instance.Ref.S_KitchenPrinter2OptionsManager = new GlobalPreparationOptionsSystemConfigurationStateManager(systemConfigurationState);
            }
            return Appx.Instance.Ref.S_KitchenPrinter2OptionsManager;
        }

        /// <summary>
        /// Kitchen printer 4: KitchenPrinter4Options, cached in S_KitchenPrinter4OptionsManager.
        /// </summary>
        public static GlobalPreparationOptionsSystemConfigurationStateManager GetKitchenPrinter4OptionsManager()
        {
            if (Appx.Instance.Ref.S_KitchenPrinter4OptionsManager == null)
            {
                SystemConfigurationState systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.KitchenPrinter4Options);

                Appx.Instance.Ref.S_KitchenPrinter4OptionsManager = new GlobalPreparationOptionsSystemConfigurationStateManager(systemConfigurationState);
            }
            return Appx.Instance.Ref.S_KitchenPrinter4OptionsManager;
        }

        /// <summary>
        /// Kitchen printer 3: KitchenPrinter3Options, cached in S_KitchenPrinter3OptionsManager.
        /// </summary>
        public static GlobalPreparationOptionsSystemConfigurationStateManager GetKitchenPrinter3OptionsManager()
        {
            if (Appx.Instance.Ref.S_KitchenPrinter3OptionsManager == null)
            {
                SystemConfigurationState systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.KitchenPrinter3Options);

                Appx.Instance.Ref.S_KitchenPrinter3OptionsManager = new GlobalPreparationOptionsSystemConfigurationStateManager(systemConfigurationState);
            }
            return Appx.Instance.Ref.S_KitchenPrinter3OptionsManager;
        }

        /// <summary>
        /// Bar printer 1: BarPrinter1Options, cached in S_BarPrinter1OptionsManager.
        /// </summary>
        public static GlobalPreparationOptionsSystemConfigurationStateManager GetBarPrinter1OptionsManager()
        {
            if (Appx.Instance.Ref.S_BarPrinter1OptionsManager == null)
            {
                SystemConfigurationState systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.BarPrinter1Options);

                Appx.Instance.Ref.S_BarPrinter1OptionsManager = new GlobalPreparationOptionsSystemConfigurationStateManager(systemConfigurationState);
            }
            return Appx.Instance.Ref.S_BarPrinter1OptionsManager;
        }

        /// <summary>
        /// Bar printer 2: BarPrinter2Options, cached in S_BarPrinter2OptionsManager.
        /// </summary>
        public static GlobalPreparationOptionsSystemConfigurationStateManager GetBarPrinter2OptionsManager()
        {
            if (Appx.Instance.Ref.S_BarPrinter2OptionsManager == null)
            {
                SystemConfigurationState systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.BarPrinter2Options);

                Appx.Instance.Ref.S_BarPrinter2OptionsManager = new GlobalPreparationOptionsSystemConfigurationStateManager(systemConfigurationState);
            }
            return Appx.Instance.Ref.S_BarPrinter2OptionsManager;
        }

        /// <summary>
        /// Bar printer 3: BarPrinter3Options, cached in S_BarPrinter3OptionsManager.
        /// </summary>
        public static GlobalPreparationOptionsSystemConfigurationStateManager GetBarPrinter3OptionsManager()
        {
            if (Appx.Instance.Ref.S_BarPrinter3OptionsManager == null)
            {
                SystemConfigurationState systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.BarPrinter3Options);

                Appx.Instance.Ref.S_BarPrinter3OptionsManager = new GlobalPreparationOptionsSystemConfigurationStateManager(systemConfigurationState);
            }
            return Appx.Instance.Ref.S_BarPrinter3OptionsManager;
        }

        /// <summary>
        /// Bar printer 4: BarPrinter4Options, cached in S_BarPrinter4OptionsManager.
        /// </summary>
        public static GlobalPreparationOptionsSystemConfigurationStateManager GetBarPrinter4OptionsManager()
        {
            if (Appx.Instance.Ref.S_BarPrinter4OptionsManager == null)
            {
                SystemConfigurationState systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.BarPrinter4Options);

                Appx.Instance.Ref.S_BarPrinter4OptionsManager = new GlobalPreparationOptionsSystemConfigurationStateManager(systemConfigurationState);
            }
            return Appx.Instance.Ref.S_BarPrinter4OptionsManager;
        }


        /// <summary>
        /// Maps a print location to the options of its printer, through the cached getters above.
        /// Settop, SalonCenter, SalonPatio and SalonPatio2 use bar printers 1 to 4 in that order.
        /// KitchenLocation, KitchenRotisserie, KitchenPatio and KitchenTakeout use kitchen printers
        /// 1 to 4.
        /// </summary>
        public static PrintToPreparationOptions GetGlobalPreparationOptionsManager(EPrintLocation printLocation)
        {
            if (printLocation == EPrintLocation.Settop) return GetBarPrinter1OptionsManager().Options;
            if (printLocation == EPrintLocation.SalonCenter) return GetBarPrinter2OptionsManager().Options;
            if (printLocation == EPrintLocation.SalonPatio) return GetBarPrinter3OptionsManager().Options;
            if (printLocation == EPrintLocation.SalonPatio2) return GetBarPrinter4OptionsManager().Options;

            if (printLocation == EPrintLocation.KitchenLocation) return GetKitchenPrinter1OptionsManager().Options;
            if (printLocation == EPrintLocation.KitchenRotisserie) return GetKitchenPrinter2OptionsManager().Options;
            if (printLocation == EPrintLocation.KitchenPatio) return GetKitchenPrinter3OptionsManager().Options;
            if (printLocation == EPrintLocation.KitchenTakeout) return GetKitchenPrinter4OptionsManager().Options;

            // All locations share the options of kitchen printer 1.
            if (printLocation == EPrintLocation.AllLocations) return GetKitchenPrinter1OptionsManager().Options;

            // Any other location gets null, so callers must check before reading options.
            return null;

        }

        /// <summary>
        /// Unlike the getters above, this group wraps the lookup so a failure still yields a
        /// manager.
        /// </summary>
        public static PricingPlanningSystemConfigurationStateManager GetPricingPlanningManager()
        {
            if (Appx.Instance.Ref.S_PricingPlanningManager == null)
            {
                SystemConfigurationState systemConfigurationState = null;

                try
                {
                    systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.PricingPlanningManager);
                }
                catch
                {
                    // Any exception is swallowed and replaced by an empty entry for this code. The
                    // manager built from it is cached, so later calls keep that empty
                    // configuration while the instance stays on Ref.
                    systemConfigurationState = new SystemConfigurationState();
                    systemConfigurationState.SystemConfigurationItemCode = SystemConfigurationItem.PricingPlanningManager.Code;
                }

                Appx.Instance.Ref.S_PricingPlanningManager = new PricingPlanningSystemConfigurationStateManager(systemConfigurationState);

            }
            return Appx.Instance.Ref.S_PricingPlanningManager;
        }

        /// <summary>
        /// Cached on Ref, with the same fallback when the lookup throws.
        /// </summary>
        public static SharedPrintersSystemConfigurationStateManager GetSharedPrintersManager()
        {
            if (Appx.Instance.Ref.S_SharedPrintersManager == null)
            {
                SystemConfigurationState systemConfigurationState = null;

                try
                {
                    systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.SharedPrintersManager);
                }
                catch
                {
                    // Fallback entry carries only the SharedPrintersManager code.
                    systemConfigurationState = new SystemConfigurationState();
                    systemConfigurationState.SystemConfigurationItemCode = SystemConfigurationItem.SharedPrintersManager.Code;
                }

                Appx.Instance.Ref.S_SharedPrintersManager = new SharedPrintersSystemConfigurationStateManager(systemConfigurationState);

            }
            return Appx.Instance.Ref.S_SharedPrintersManager;
        }

        /// <summary>
        /// Cached on Ref, with the same fallback when the lookup throws.
        /// </summary>
        public static PreparationProfilsSystemConfigurationStateManager GetPreparationProfilsManager()
        {
            if (Appx.Instance.Ref.S_PreparationProfilsManager == null)
            {
                SystemConfigurationState systemConfigurationState = null;

                try
                {
                    systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.PreparationProfilsManager);
                }
                catch
                {
                    // Fallback entry carries only the PreparationProfilsManager code.
                    systemConfigurationState = new SystemConfigurationState();
                    systemConfigurationState.SystemConfigurationItemCode = SystemConfigurationItem.PreparationProfilsManager.Code;
                }

                Appx.Instance.Ref.S_PreparationProfilsManager = new PreparationProfilsSystemConfigurationStateManager(systemConfigurationState);

            }
            return Appx.Instance.Ref.S_PreparationProfilsManager;
        }

        /// <summary>
        /// Cached on Ref, with the same fallback when the lookup throws.
        /// </summary>
        public static NeptingSystemConfigurationStateManager GetNeptingManager()
        {
            if (Appx.Instance.Ref.S_NeptingManager == null)
            {
                SystemConfigurationState systemConfigurationState = null;

                try
                {
                    systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.NeptingManager);
                }
                catch
                {
                    // Fallback entry carries only the NeptingManager code.
                    systemConfigurationState = new SystemConfigurationState();
                    systemConfigurationState.SystemConfigurationItemCode = SystemConfigurationItem.NeptingManager.Code;
                }

                Appx.Instance.Ref.S_NeptingManager = new NeptingSystemConfigurationStateManager(systemConfigurationState);

            }
            return Appx.Instance.Ref.S_NeptingManager;
        }

        /// <summary>
        /// Read by RefreshWebApiClientCredentials, which copies this manager's User, Password and
        /// SvrIndex into settings. Because the manager is cached, credentials changed in the
        /// configuration after the first call do not reach that refresh.
        /// </summary>
        public static CarreWebApiClientCredentialsSystemConfigurationStateManager GetCarreWebApiClientCredentialsManager()
        {
            if (Appx.Instance.Ref.S_CarreWebApiClientCredentialsManager == null)
            {
                SystemConfigurationState systemConfigurationState = null;

                try
                {
                    systemConfigurationState = GetSystemConfigurationStateByCode(SystemConfigurationItem.CarreWebApiClientCredentialsManager);
                }
                catch
                {
                    // If the lookup fails, the wrapped entry carries only this code, whatever
                    // credentials the manager then reports.
                    systemConfigurationState = new SystemConfigurationState();
                    systemConfigurationState.SystemConfigurationItemCode = SystemConfigurationItem.CarreWebApiClientCredentialsManager.Code;
                }

                Appx.Instance.Ref.S_CarreWebApiClientCredentialsManager = new CarreWebApiClientCredentialsSystemConfigurationStateManager(systemConfigurationState);

            }
            return Appx.Instance.Ref.S_CarreWebApiClientCredentialsManager;
        }
    }
}
