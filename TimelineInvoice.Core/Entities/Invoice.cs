namespace TimelineInvoice.Core.Entities;

/// <summary>How far an invoice has been paid.</summary>
public enum InvoicePaymentStatus
{
    Draft,
    Unpaid,
    Partial,
    Paid,
    Overdue
}

/// <summary>
/// A bill to a customer; its header totals are computed from <see cref="Items"/>.
/// </summary>
public class Invoice : AuditableEntity, ISoftDeletable
{
    public string Number { get; set; } = string.Empty;

    public DateTime InvoiceDate { get; set; }

    public DateTime DueDate { get; set; }

    public int CustomerId { get; set; }

    public decimal Subtotal { get; set; }

    public decimal TotalTax { get; set; }

    public decimal GrandTotal { get; set; }

    public decimal PaidAmount { get; set; }

    public decimal DueAmount { get; set; }

    public InvoicePaymentStatus PaymentStatus { get; set; }

    public string? Terms { get; set; }

    public List<InvoiceItem> Items { get; set; } = new();

    public List<Payment> Payments { get; set; } = new();

    public bool IsDeleted { get; set; }
}
