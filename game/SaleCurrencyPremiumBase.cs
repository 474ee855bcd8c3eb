using System;
using System.Globalization;

public abstract class SaleCurrencyPremiumBase
{
    private const string END_DATE_FORMAT = "MM/dd/yyyy HH:mm:ss";

    /// <summary>
    /// The gem sale runs from progression ABVariables.GEM_SALE_RPI until ABVariables.GEM_SALE_END_DATE
    /// (UTC); an end date that can't be read means no sale.
    /// </summary>
    public static bool are_sale_conditions_met()
    {
        DateTime end_date;
        if (!DateTime.TryParseExact(ABVariables.GEM_SALE_END_DATE.Value, END_DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out end_date)) {
            return false;
        }

        return LevelManager.Instance.CurrentProgressionIndex >= ABVariables.GEM_SALE_RPI.Value && DateTime.UtcNow < end_date;
    }
}
