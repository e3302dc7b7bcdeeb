namespace TimelineInvoice.Core.Entities;

/// <summary>
/// App-level preferences, separate from the company's business identity:
/// password lock and backup state.
/// </summary>
public class AppSettings : AuditableEntity
{
    /// <summary>Whether the app-lock password prompt is enabled on launch.</summary>
    public bool AppLockEnabled { get; set; }

    /// <summary>
    /// Hash of the lock password. Stored as a hash, never plain text.
    /// </summary>
    public string? PasswordHash { get; set; }

    /// <summary>Last successful backup time, or null if none yet.</summary>
    public DateTime? LastBackupAt { get; set; }

    /// <summary>
    /// True once the first-run sample data has been seeded, so it is
    /// inserted exactly once even across restarts.
    /// </summary>
    public bool SampleDataLoaded { get; set; }

    /// <summary>
    /// True once the user has passed the first-run welcome/onboarding screen,
    /// so it is shown exactly once.
    /// </summary>
    public bool WelcomeCompleted { get; set; }
}
