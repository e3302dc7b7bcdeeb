namespace TimelineInvoice.Core.Entities;

/// <summary>How a payment was made.</summary>
public enum PaymentMethod
{
    Cash,
    BankTransfer,
    Card
}

/// <summary>
/// Money received against an <see cref="Invoice"/>.
/// </summary>
public class Payment : AuditableEntity
{
    public int InvoiceId { get; set; }

    public Invoice? Invoice { get; set; }

    public int CustomerId { get; set; }

    public DateTime PaymentDate { get; set; }

    public decimal Amount { get; set; }

    public PaymentMethod Method { get; set; }

    public string? ReferenceNumber { get; set; }
}
