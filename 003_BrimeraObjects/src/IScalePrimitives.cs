/// <summary>
/// Declares display helpers for weighed items. It covers how many milliseconds tare and weight
/// readouts stay shown, the manual-weight symbol, and strings for quantities, unit prices per unit
/// code and tares. tareInG may be null, and isTaxEcluding defaults to false.
/// </summary>
public interface IScalePrimitives
{
    int GetTareDisplayDurationInMs();

    int GetWeightDisplayDurationInMs();

    string GetManualWeightSymbol();

    string GetDisplayUnitPricePerUnitCode(decimal unitPrice, string currencySymbol, string unitCode, bool isTaxEcluding = false);

    string GetDisplayQty(double qty, bool isManualWeight);

    string GetDisplayQtyPerUnitCodeForCustomerDisplay(double qty, string unitCode, bool isManualWeight);

    string GetDisplayQtyPerUnitCode(double qty, string unitCode, bool isManualWeight);

    string GetDisplayQtyPerUnitPricePerUnitCode(double qty, decimal unitPrice, string currencySymbol, string unitCode, bool isManualWeight);

    string GetDisplayTareInfo(double qty, decimal unitPrice, string currencySymbol, string unitCode, int? tareInG);

    string GetDisplayTare(int? tareInG, string unitCode);
}
