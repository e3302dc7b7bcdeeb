namespace TimelineInvoice.Core.Entities;

/// <summary>Whether an item is work done or a thing sold.</summary>
public enum ItemType
{
    Service,
    Product
}

/// <summary>Lifecycle state of an item; a new item is active.</summary>
public enum ItemStatus
{
    Active
}

/// <summary>
/// A service or product from the studio's catalogue, copied onto quotation and invoice lines.
/// </summary>
public class Item : AuditableEntity, ISoftDeletable
{
    public string Name { get; set; } = string.Empty;

    public ItemType Type { get; set; }

    public ItemStatus Status { get; set; }

    public string? Description { get; set; }

    public decimal UnitPrice { get; set; }

    /// <summary>When false, lines built from this item carry 0% tax.</summary>
    public bool TaxApplicable { get; set; }

    public decimal DefaultTaxPercent { get; set; }

    /// <summary>Unit the price is per, e.g. "hour" or "project".</summary>
    public string? UnitType { get; set; }

    public bool IsDeleted { get; set; }
}
