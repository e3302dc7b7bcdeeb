namespace TimelineInvoice.Core.Entities;

/// <summary>
/// A single entry in the recent activity feed.
/// </summary>
public class ActivityLog : AuditableEntity
{
    /// <summary>
    /// Defaults to empty so a new entry never holds a null action.
    /// </summary>
    public string Action { get; set; } = string.Empty;

    public string? Details { get; set; }
}
