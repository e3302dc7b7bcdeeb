/*
 * Reads and sets the welcome-completed flag on the AppSettings row returned by the repository;
 * marking it done loads the row, sets the flag and saves that same object back.
 */
using TimelineInvoice.Core.Entities;

namespace TimelineInvoice.Core.Services;

/// <summary>
/// Reads/writes the single <see cref="AppSettings"/> row.
/// </summary>
public class AppSettingsService : IAppSettingsService
{
    private readonly IAppSettingsRepository _repository;

    public AppSettingsService(IAppSettingsRepository repository)
    {
        _repository = repository;
    }

    public async Task<bool> IsWelcomeCompletedAsync()
    {
        var settings = await _repository.GetAsync();
        return settings.WelcomeCompleted;
    }

    public async Task MarkWelcomeCompletedAsync()
    {
        var settings = await _repository.GetAsync();
        settings.WelcomeCompleted = true;
        await _repository.SaveAsync(settings);
    }
}
