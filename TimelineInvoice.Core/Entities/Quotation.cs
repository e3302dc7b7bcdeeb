namespace TimelineInvoice.Core.Entities;

/// <summary>Where a quotation stands with the customer.</summary>
public enum QuotationStatus
{
    Draft,
    Sent,
    Accepted
}

/// <summary>
/// A priced offer to a customer; its header totals are computed from <see cref="Items"/>.
/// </summary>
public class Quotation : AuditableEntity, ISoftDeletable
{
    public string Number { get; set; } = string.Empty;

    public DateTime QuotationDate { get; set; }

    public DateTime ValidUntil { get; set; }

    public int CustomerId { get; set; }

    public decimal Subtotal { get; set; }

    public decimal TotalTax { get; set; }

    public decimal GrandTotal { get; set; }

    public QuotationStatus Status { get; set; }

    public string? Terms { get; set; }

    public List<QuotationItem> Items { get; set; } = new();

    public bool IsDeleted { get; set; }
}
