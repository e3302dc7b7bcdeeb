namespace TimelineInvoice.Core.Entities;

/// <summary>
/// One line of a <see cref="Quotation"/>.
/// </summary>
public class QuotationItem : AuditableEntity
{
    public int QuotationId { get; set; }

    public Quotation? Quotation { get; set; }

    /// <summary>The catalogue item the line was copied from, if any.</summary>
    public int? ItemId { get; set; }

    public string Description { get; set; } = string.Empty;

    public decimal Quantity { get; set; }

    public decimal UnitPrice { get; set; }

    /// <summary>Flat amount off the line, not a percentage.</summary>
    public decimal Discount { get; set; }

    public decimal TaxPercent { get; set; }

    public decimal LineTotal { get; set; }
}
