namespace Brimera.ApplicationObjects
{
    /// <summary>
    /// Configuration système à laquelle une tuile ou un élément de configuration se rattache.
    /// None et Null valent tous deux « aucune ».
    /// </summary>
    public enum ESystemConfiguration
    {
        Null = 0,
        None = Null,
        AdvancedProduct,
        BackOffice,
        Balance,
        BarCodeReader,
        BarCodeSystem,
        BarDistribution,
        CashAutomate,
        CashAutomaticSystem,
        CashBook,
        CashControlTracer,
        CashCounter,
        CashDrawer,
        CashDrawerSystem,
        CashOut,
        ClientDisplaySystem,
        ClientServer,
        ClientServerSystem,
        Cloud,
        CustomerDisplay,
        DallasSystem,
        GiftCard,
        InstancesManagement,
        KitchenPrinter,
        Log,
        Map,
        MultiBusiness,
        PreparationSystem,
        PricingPlanning,
        ScoringSystem,
        SpecialOffers,
        StockManagement,
        Tpe,
        TpeSystem,
        VoucherSystem,
        WebApi,
        WebStat,
        WeightManager
    }
}
