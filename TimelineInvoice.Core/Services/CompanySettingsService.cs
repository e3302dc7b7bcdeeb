/*
 * Checks CompanySettings for a non-blank name, a tax percentage within 0–100 inclusive and a
 * well-formed email when one is given, collecting every failed message instead of stopping at the
 * first.
 */
using System.Text.RegularExpressions;
using TimelineInvoice.Core.Entities;

namespace TimelineInvoice.Core.Services;

/// <summary>
/// Validation for <see cref="CompanySettings"/>.
/// </summary>
public class CompanySettingsService : ICompanySettingsService
{
    private static readonly Regex EmailPattern = new(
        @"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.Compiled);

    public Task<IReadOnlyList<string>> ValidateAsync(CompanySettings settings)
    {
        var errors = new List<string>();

        if (string.IsNullOrWhiteSpace(settings.Name))
            errors.Add("Company name is required.");

        if (settings.DefaultTaxPercent < 0 || settings.DefaultTaxPercent > 100)
            errors.Add("Default tax/VAT percentage must be between 0 and 100.");

        if (!string.IsNullOrWhiteSpace(settings.Email) &&
            !EmailPattern.IsMatch(settings.Email))
            errors.Add("Company email is not a valid email address.");

        return Task.FromResult<IReadOnlyList<string>>(errors);
    }
}
