namespace TimelineInvoice.Core.Lookups;

/// <summary>
/// Common ISO 4217 currency codes for the document currency picker.
/// </summary>
public static class CurrencyList
{
    /// <summary>
    /// A short fixed list separate from WorldData.Currencies; codes added here are not checked
    /// against the country table.
    /// </summary>
    public static readonly IReadOnlyList<string> All = new[]
    {
        "USD", "PKR", "GBP", "AED", "SAR", "EUR", "CAD", "AUD", "INR"
    };
}
