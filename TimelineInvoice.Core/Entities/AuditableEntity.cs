namespace TimelineInvoice.Core.Entities;

/// <summary>
/// Base for every persisted record: <see cref="Id"/> plus
/// created/updated timestamps.
/// </summary>
public abstract class AuditableEntity
{
    /// <summary>
    /// Created/updated stamps are plain properties with no default here, so new instances start at
    /// DateTime.MinValue until something sets them.
    /// </summary>
    public int Id { get; set; }

    public DateTime CreatedAt { get; set; }

    public DateTime UpdatedAt { get; set; }
}
