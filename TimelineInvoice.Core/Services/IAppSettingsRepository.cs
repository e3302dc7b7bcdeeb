using TimelineInvoice.Core.Entities;

namespace TimelineInvoice.Core.Services;

/// <summary>
/// Storage of the single <see cref="AppSettings"/> row.
/// </summary>
public interface IAppSettingsRepository
{
    Task<AppSettings> GetAsync();

    Task SaveAsync(AppSettings settings);
}
