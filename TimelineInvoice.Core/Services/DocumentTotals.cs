namespace TimelineInvoice.Core.Services;

/// <summary>
/// Pure, dependency-free quotation/invoice math:
/// line total = Qty × Unit Price, then discount, then tax.
/// </summary>
public readonly record struct LineInput(decimal Quantity, decimal UnitPrice, decimal Discount, decimal TaxPercent);

public readonly record struct TotalsResult(decimal Subtotal, decimal TotalTax, decimal GrandTotal);

public static class DocumentTotals
{
    /// <summary>Qty × Unit Price − Discount (discount never pushes a line negative).</summary>
    public static decimal LineNet(LineInput line)
    {
        // Discount is a flat amount subtracted after Qty × Price, not a percentage: 3 × 10.00 −
        // 5.00 = 25.00.
        var net = line.Quantity * line.UnitPrice - line.Discount;
        // A discount larger than the gross clamps the line to 0, so tax on that line is also 0.
        return net < 0 ? 0 : Round(net);
    }

    /// <summary>Tax is applied to the net line amount (after discount).</summary>
    public static decimal LineTax(LineInput line)
        => Round(LineNet(line) * line.TaxPercent / 100m);

    /// <summary>
    /// Each part is rounded before adding, so LineTotal can differ by a cent from rounding the
    /// unrounded sum.
    /// </summary>
    public static decimal LineTotal(LineInput line)
        => Round(LineNet(line) + LineTax(line));

    /// <summary>Subtotal + total tax + grand total across all lines.</summary>
    public static TotalsResult Compute(IEnumerable<LineInput> lines)
    {
        // Subtotal and tax are sums of already-rounded line values, which keeps document totals
        // equal to the sum of printed line figures; an empty sequence gives all zeros.
        decimal subtotal = 0, tax = 0;
        foreach (var line in lines)
        {
            subtotal += LineNet(line);
            tax += LineTax(line);
        }

        subtotal = Round(subtotal);
        tax = Round(tax);
        return new TotalsResult(subtotal, tax, Round(subtotal + tax));
    }

    /// <summary>
    /// AwayFromZero rounds 2.345 to 2.35, where the default banker's rounding would give 2.34.
    /// </summary>
    private static decimal Round(decimal value) => Math.Round(value, 2, MidpointRounding.AwayFromZero);
}
