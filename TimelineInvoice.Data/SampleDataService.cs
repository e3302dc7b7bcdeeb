/*
 * Fills an empty database with five customers, ten catalogue items, five invoices, three
 * quotations and three payments, then sets the SampleDataLoaded flag. LoadAsync uses three saves
 * on one context. The first stores catalogue rows so their Ids exist. The second stores documents
 * built from those Ids. The third stores payments that reference the saved invoice Ids, along with
 * the paid and due amounts on the invoices. Line and document totals come from DocumentTotals, so
 * the stored figures follow whatever that calculation produces.
 */
using Microsoft.EntityFrameworkCore;
using TimelineInvoice.Core.Entities;
using TimelineInvoice.Core.Services;

namespace TimelineInvoice.Data;

/// <summary>
/// Seeds a realistic demo dataset (customers, items, invoices, quotations and
/// payments) so users can explore the app without entering data first.
/// Nothing is added when customers already exist.
/// </summary>
public class SampleDataService : ISampleDataService
{
    /// <summary>
    /// Each public method creates and disposes its own context from this factory, so nothing stays
    /// tracked between calls.
    /// </summary>
    private readonly IDbContextFactory<AppDbContext> _factory;

    public SampleDataService(IDbContextFactory<AppDbContext> factory)
    {
        _factory = factory;
    }

    public async Task<bool> IsLoadedAsync()
    {
        await using var db = await _factory.CreateDbContextAsync();
        var settings = await db.AppSettings.FirstOrDefaultAsync();
        // A missing AppSettings row counts as not loaded.
        return settings?.SampleDataLoaded ?? false;
    }

    public async Task LoadAsync()
    {
        await using var db = await _factory.CreateDbContextAsync();

        // Customers has a soft-delete query filter, so customers with IsDeleted set do not count
        // here. Returning early also leaves SampleDataLoaded unchanged.
        if (await db.Customers.AnyAsync())
            return; // already have data

        // DateTime.Today is local midnight, and every sample date is an offset from it, so the
        // data looks recent whenever it is loaded.
        var today = DateTime.Today;

        var customers = new List<Customer>
        {
            new() { Name = "Sarah Mitchell", CompanyName = "Brightside Media", Email = "sarah@customer-one.example", Phone = "+1 202 555 0143", Country = "United States", Address = "18 Harbour St, Boston, MA" },
            new() { Name = "Ahmed Raza", CompanyName = "Raza Traders", Email = "ahmed@customer-two.example", Phone = "+92 300 0000001", Country = "Pakistan", Address = "Plot 42, Gulberg III, Lahore" },
            new() { Name = "Emily Clarke", CompanyName = "Clarke & Co Accounting", Email = "emily@customer-three.example", Phone = "+44 20 7946 0958", Country = "United Kingdom", Address = "221B Baker Street, London" },
            new() { Name = "Mohammed Al Fahim", CompanyName = "Fahim Group", Email = "m.alfahim@customer-four.example", Phone = "+971 50 000 0001", Country = "United Arab Emirates", Address = "Sheikh Zayed Rd, Dubai" },
            new() { Name = "Laura Gomez", CompanyName = "Estudio Gomez", Email = "laura@customer-five.example", Phone = "+34 600 000 001", Country = "Spain", Address = "Calle Mayor 10, Madrid" }
        };
        db.Customers.AddRange(customers);

        var items = new List<Item>
        {
            new() { Name = "Website Design", Type = ItemType.Service, Description = "Custom responsive website design", UnitPrice = 1200m, TaxApplicable = true, DefaultTaxPercent = 15m, UnitType = "project" },
            new() { Name = "Logo & Branding", Type = ItemType.Service, Description = "Logo, colours and brand guide", UnitPrice = 650m, TaxApplicable = true, DefaultTaxPercent = 15m, UnitType = "project" },
            new() { Name = "SEO Retainer", Type = ItemType.Service, Description = "Monthly search optimization", UnitPrice = 400m, TaxApplicable = true, DefaultTaxPercent = 15m, UnitType = "month" },
            new() { Name = "Consulting Hour", Type = ItemType.Service, Description = "Strategy / technical consulting", UnitPrice = 90m, TaxApplicable = true, DefaultTaxPercent = 15m, UnitType = "hour" },
            new() { Name = "Hosting (Annual)", Type = ItemType.Service, Description = "Managed cloud hosting", UnitPrice = 240m, TaxApplicable = true, DefaultTaxPercent = 15m, UnitType = "year" },
            new() { Name = "Mobile App Build", Type = ItemType.Service, Description = "Cross-platform mobile app", UnitPrice = 5000m, TaxApplicable = true, DefaultTaxPercent = 15m, UnitType = "project" },
            new() { Name = "Business Cards (500)", Type = ItemType.Product, Description = "Premium matte, double-sided", UnitPrice = 75m, TaxApplicable = true, DefaultTaxPercent = 15m, UnitType = "pack" },
            new() { Name = "Wireless Mouse", Type = ItemType.Product, Description = "Ergonomic wireless mouse", UnitPrice = 28m, TaxApplicable = true, DefaultTaxPercent = 15m, UnitType = "piece" },
            new() { Name = "Domain Registration", Type = ItemType.Product, Description = "1-year .com domain", UnitPrice = 15m, TaxApplicable = false, DefaultTaxPercent = 0m, UnitType = "year" },
            new() { Name = "Training Workshop", Type = ItemType.Service, Description = "Half-day team workshop", UnitPrice = 800m, TaxApplicable = true, DefaultTaxPercent = 15m, UnitType = "day" }
        };
        db.Items.AddRange(items);

        // This first save populates the Id of each customer and item. Line, QuoLine and the
        // builders copy i.Id and c.Id by value, so they must run after it.
        await db.SaveChangesAsync();

        // Helper: build a line from an item with a quantity and optional discount.
        static InvoiceItem Line(Item i, decimal qty, decimal discount = 0m)
        {
            // The tax rate is the item's DefaultTaxPercent only when TaxApplicable is true, and
            // zero otherwise. The same rate is stored on the line, so its stored total and its
            // TaxPercent agree.
            var lineBase = new LineInput(qty, i.UnitPrice, discount, i.TaxApplicable ? i.DefaultTaxPercent : 0m);
            return new InvoiceItem
            {
                ItemId = i.Id,
                Description = i.Name,
                Quantity = qty,
                UnitPrice = i.UnitPrice,
                Discount = discount,
                TaxPercent = i.TaxApplicable ? i.DefaultTaxPercent : 0m,
                LineTotal = DocumentTotals.LineTotal(lineBase)
            };
        }

        static Invoice BuildInvoice(string number, Customer c, DateTime date, int dueDays, InvoicePaymentStatus status, params InvoiceItem[] lines)
        {
            // Header totals are recomputed from each line's quantity, price, discount and tax rate
            // rather than by summing LineTotal, so header and lines both come from DocumentTotals.
            var totals = DocumentTotals.Compute(lines.Select(l => new LineInput(l.Quantity, l.UnitPrice, l.Discount, l.TaxPercent)));
            // DueDate is InvoiceDate plus dueDays. Items holds the lines as children, so EF Core
            // sets their InvoiceId when the invoice is saved.
            return new Invoice
            {
                Number = number,
                InvoiceDate = date,
                DueDate = date.AddDays(dueDays),
                CustomerId = c.Id,
                Subtotal = totals.Subtotal,
                TotalTax = totals.TotalTax,
                GrandTotal = totals.GrandTotal,
                PaymentStatus = status,
                Terms = "Payment due within the stated period.",
                Items = lines.ToList()
            };
        }

        // inv1 is dated 40 days ago and fell due 26 days ago; it is marked Paid and later receives
        // a payment for its full grand total.
        var inv1 = BuildInvoice("INV-000001", customers[0], today.AddDays(-40), 14, InvoicePaymentStatus.Paid,
            Line(items[0], 1), Line(items[1], 1));

        // inv2 fell due 11 days ago (-25 + 14) and is marked Partial to match the two payments
        // added below.
        var inv2 = BuildInvoice("INV-000002", customers[1], today.AddDays(-25), 14, InvoicePaymentStatus.Partial,
            Line(items[2], 3), Line(items[4], 1));

        // inv3 falls due 12 days from today (-18 + 30), which fits Unpaid.
        var inv3 = BuildInvoice("INV-000003", customers[2], today.AddDays(-18), 30, InvoicePaymentStatus.Unpaid,
            Line(items[3], 12));

        // inv4 fell due 3 days ago (-10 + 7), matching Overdue; the status is set directly here
        // and not derived from the dates.
        var inv4 = BuildInvoice("INV-000004", customers[3], today.AddDays(-10), 7, InvoicePaymentStatus.Overdue,
            Line(items[5], 1), Line(items[8], 2));

        // inv5 is a Draft dated 3 days ago and later gets no payment and no due amount.
        var inv5 = BuildInvoice("INV-000005", customers[4], today.AddDays(-3), 21, InvoicePaymentStatus.Draft,
            Line(items[9], 2), Line(items[6], 1));

        // Nothing is written yet; invoices and quotations reach the database together at the next
        // save.
        db.Invoices.AddRange(inv1, inv2, inv3, inv4, inv5);

        // Quotations
        static Quotation BuildQuotation(string number, Customer c, DateTime date, QuotationStatus status, params QuotationItem[] lines)
        {
            // Totals are recomputed from the line inputs, as for invoices.
            var totals = DocumentTotals.Compute(lines.Select(l => new LineInput(l.Quantity, l.UnitPrice, l.Discount, l.TaxPercent)));
            // ValidUntil is fixed at 30 days after the quotation date, matching the Terms text.
            return new Quotation
            {
                Number = number,
                QuotationDate = date,
                ValidUntil = date.AddDays(30),
                CustomerId = c.Id,
                Subtotal = totals.Subtotal,
                TotalTax = totals.TotalTax,
                GrandTotal = totals.GrandTotal,
                Status = status,
                Terms = "Quotation valid for 30 days.",
                Items = lines.ToList()
            };
        }

        // Small helper for quotation lines (no discount)
        static QuotationItem QuoLine(Item i, decimal qty)
        {
            // Quotation lines carry no discount, so only quantity, unit price and the item's
            // applicable tax rate feed the total.
            var lb = new LineInput(qty, i.UnitPrice, 0m, i.TaxApplicable ? i.DefaultTaxPercent : 0m);
            return new QuotationItem
            {
                ItemId = i.Id,
                Description = i.Name,
                Quantity = qty,
                UnitPrice = i.UnitPrice,
                Discount = 0m,
                TaxPercent = i.TaxApplicable ? i.DefaultTaxPercent : 0m,
                LineTotal = DocumentTotals.LineTotal(lb)
            };
        }

        // quo1 is dated 12 days ago, so it and the two newer quotations are all still within their
        // 30-day validity.
        var quo1 = BuildQuotation("QUO-000001", customers[0], today.AddDays(-12), QuotationStatus.Sent, QuoLine(items[5], 1));
        var quo2 = BuildQuotation("QUO-000002", customers[2], today.AddDays(-6), QuotationStatus.Accepted, QuoLine(items[0], 1), QuoLine(items[4], 1));
        var quo3 = BuildQuotation("QUO-000003", customers[3], today.AddDays(-2), QuotationStatus.Draft, QuoLine(items[9], 3));

        db.Quotations.AddRange(quo1, quo2, quo3);

        // This save assigns the invoice Ids that the payments below use for InvoiceId. It also
        // writes the invoice and quotation lines with their parents.
        await db.SaveChangesAsync();

        // Payments
        var pay1 = new Payment { InvoiceId = inv1.Id, CustomerId = inv1.CustomerId, PaymentDate = today.AddDays(-30), Amount = inv1.GrandTotal, Method = PaymentMethod.BankTransfer, ReferenceNumber = "TRX-1001" };
        // pay2 covers half of inv2's grand total, rounded to cents. Math.Round on a decimal rounds
        // midpoints to even, so a total of 1000.01 gives 500.005, which becomes 500.00.
        var pay2 = new Payment { InvoiceId = inv2.Id, CustomerId = inv2.CustomerId, PaymentDate = today.AddDays(-15), Amount = Math.Round(inv2.GrandTotal / 2m, 2), Method = PaymentMethod.Cash };
        // pay3 adds a fixed 100 by card on top of the cash half.
        var pay3 = new Payment { InvoiceId = inv2.Id, CustomerId = inv2.CustomerId, PaymentDate = today.AddDays(-8), Amount = 100m, Method = PaymentMethod.Card, ReferenceNumber = "CARD-88" };

        db.Payments.AddRange(pay1, pay2, pay3);

        // Reflect computed paid/due on invoices
        inv1.PaidAmount = inv1.GrandTotal; inv1.DueAmount = 0m;
        // The paid figure repeats pay2's rounding, so PaidAmount equals the two inv2 payments
        // exactly; with a 1000.01 total that is 500.00 + 100 = 600.00.
        var inv2Paid = Math.Round(inv2.GrandTotal / 2m, 2) + 100m;
        // Math.Max keeps DueAmount at zero or above if the two payments exceed the total; for a
        // 1000.01 total the due amount is 400.01.
        inv2.PaidAmount = inv2Paid; inv2.DueAmount = Math.Max(0m, inv2.GrandTotal - inv2Paid);
        // inv3 and inv4 have no payments, so their whole totals are due; inv5 keeps its default
        // amounts.
        inv3.DueAmount = inv3.GrandTotal;
        inv4.DueAmount = inv4.GrandTotal;

        // Mark sample data loaded
        var settings = await db.AppSettings.FirstOrDefaultAsync();
        // If no settings row exists, the flag is not set. DatabaseInitializer and
        // AppSettingsRepository.GetAsync are the shown places that create that row.
        if (settings != null)
            settings.SampleDataLoaded = true;

        // This last save writes the payments, the invoices' paid and due amounts and the flag
        // together.
        await db.SaveChangesAsync();
    }
}
