namespace TimelineInvoice.Core.Entities;

/// <summary>
/// A studio's client. Only <see cref="Name"/> is required — real clients rarely
/// supply full contact details up front, and forcing them blocks fast invoicing.
/// </summary>
public class Customer : AuditableEntity, ISoftDeletable
{
    public string Name { get; set; } = string.Empty;

    public string? CompanyName { get; set; }

    public string? Email { get; set; }

    public string? Phone { get; set; }

    public string? Address { get; set; }

    public string? Country { get; set; }

    public string? TaxNumber { get; set; }

    /// <summary>
    /// Signed decimal with no range check in this class.
    /// </summary>
    public decimal OpeningBalance { get; set; }

    public string? Notes { get; set; }

    /// <summary>
    /// Soft delete flag: the row stays stored, so documents that reference the customer keep a
    /// valid link.
    /// </summary>
    public bool IsDeleted { get; set; }
}
