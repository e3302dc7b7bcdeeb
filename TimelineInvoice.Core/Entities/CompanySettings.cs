namespace TimelineInvoice.Core.Entities;

/// <summary>
/// The studio's own business identity — printed on every quotation and
/// invoice.
/// </summary>
public class CompanySettings : AuditableEntity
{
    /// <summary>Legal/trading name. Required — see CompanySettingsService.ValidateAsync.</summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>Optional logo image path.</summary>
    public string? LogoPath { get; set; }

    public string? Address { get; set; }

    /// <summary>Studio currency.</summary>
    public string Currency { get; set; } = "USD";

    /// <summary>
    /// Empty by default and not required by validation.
    /// </summary>
    public string Country { get; set; } = string.Empty;

    public string? Phone { get; set; }

    public string? Email { get; set; }

    public string? Website { get; set; }

    public string? TaxNumber { get; set; }

    /// <summary>Default tax/VAT percentage 0–100.</summary>
    public decimal DefaultTaxPercent { get; set; }

    /// <summary>Payment instructions printed on invoices, e.g. "Bank transfer within 7 days".</summary>
    public string? PaymentTerms { get; set; }

    /// <summary>Default closing note printed at the bottom of invoices.</summary>
    public string? InvoiceFooterNote { get; set; }

    /// <summary>
    /// Prefix for auto-generated invoice numbers, e.g. "INV-".
    /// </summary>
    public string InvoicePrefix { get; set; } = "INV-";

    /// <summary>Prefix for auto-generated quotation numbers, e.g. "QUO-".</summary>
    public string QuotationPrefix { get; set; } = "QUO-";
}
