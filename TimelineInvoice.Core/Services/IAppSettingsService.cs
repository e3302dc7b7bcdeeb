namespace TimelineInvoice.Core.Services;

/// <summary>
/// First-run state kept in the single AppSettings row.
/// </summary>
public interface IAppSettingsService
{
    Task<bool> IsWelcomeCompletedAsync();

    Task MarkWelcomeCompletedAsync();
}
