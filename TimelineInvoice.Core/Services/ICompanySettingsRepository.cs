using TimelineInvoice.Core.Entities;

namespace TimelineInvoice.Core.Services;

/// <summary>
/// Storage of the single <see cref="CompanySettings"/> row.
/// </summary>
public interface ICompanySettingsRepository
{
    Task<CompanySettings> GetAsync();

    Task SaveAsync(CompanySettings settings);
}
