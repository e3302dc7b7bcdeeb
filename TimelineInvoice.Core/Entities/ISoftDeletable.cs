namespace TimelineInvoice.Core.Entities;

/// <summary>
/// A record that is flagged deleted instead of removed; AppDbContext hides flagged rows.
/// </summary>
public interface ISoftDeletable
{
    bool IsDeleted { get; set; }
}
