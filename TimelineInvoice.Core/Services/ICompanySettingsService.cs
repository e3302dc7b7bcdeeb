using TimelineInvoice.Core.Entities;

namespace TimelineInvoice.Core.Services;

/// <summary>
/// Checks company settings before they are saved.
/// </summary>
public interface ICompanySettingsService
{
    Task<IReadOnlyList<string>> ValidateAsync(CompanySettings settings);
}
