namespace TimelineInvoice.Core.Lookups;

/// <summary>
/// Curated country list owned by the app (used for client locations).
/// </summary>
public static class CountryList
{
    /// <summary>Suggested country list for client locations (free text is still allowed).</summary>
    public static readonly IReadOnlyList<string> All = new[]
    {
        "Pakistan",
        "United States",
        "United Kingdom",
        "United Arab Emirates",
        "Saudi Arabia",
        "Canada",
        "Australia",
        "Germany",
        "France",
        "Spain",
        "Italy",
        "Netherlands",
        "India",
        "Other"
    };
}
