/*
 * Unit tests for the helpers that need no database: settings validation, document numbering, line
 * and document totals, country and currency lookups, and file paths, each checked against exact
 * values.
 */
using TimelineInvoice.Core.Entities;
using TimelineInvoice.Core.Lookups;
using TimelineInvoice.Core.Services;
using TimelineInvoice.Data;
using Xunit;

namespace TimelineInvoice.Tests;

public class CoreTests
{
    [Fact]
    public async Task Validation_lists_every_problem_and_none_for_good_settings()
    {
        ICompanySettingsService service = new CompanySettingsService();

        var good = new CompanySettings { Name = "Studio", DefaultTaxPercent = 100, Email = "a@b.co" };
        Assert.Empty(await service.ValidateAsync(good));

        // A name of only whitespace counts as missing, and a tax of 100 is allowed while 101 is
        // not; the three messages come back in this order.
        var bad = new CompanySettings { Name = " ", DefaultTaxPercent = 101, Email = "not-an-email" };
        Assert.Equal(new[]
        {
            "Company name is required.",
            "Default tax/VAT percentage must be between 0 and 100.",
            "Company email is not a valid email address."
        }, await service.ValidateAsync(bad));
    }

    [Fact]
    public void Numbering_continues_after_the_highest_parsed_sequence()
    {
        // The prefix match ignores case, and the next number is the parsed sequence plus one,
        // zero-padded to six digits; a number with a different prefix parses as 0.
        var max = DocumentNumbering.ParseSequence("INV-", "inv-000012");
        Assert.Equal("INV-000013", DocumentNumbering.Next("INV-", max));
        Assert.Equal(0, DocumentNumbering.ParseSequence("INV-", "QUO-000099"));
    }

    [Fact]
    public void Totals_take_discount_then_tax_and_clamp_a_negative_line()
    {
        // Discount comes off before tax: 3 × 10.00 − 5.00 = 25.00 net, and 15% of that is 3.75, so
        // the total is 28.75. A line discounted below zero totals 0 and adds nothing to the
        // document sums.
        var line = new LineInput(3, 10.00m, 5.00m, 15m);
        Assert.Equal(25.00m, DocumentTotals.LineNet(line));
        Assert.Equal(3.75m, DocumentTotals.LineTax(line));
        Assert.Equal(28.75m, DocumentTotals.LineTotal(line));

        var overDiscounted = new LineInput(1, 10m, 50m, 15m);
        Assert.Equal(0m, DocumentTotals.LineTotal(overDiscounted));

        Assert.Equal(new TotalsResult(25.00m, 3.75m, 28.75m), DocumentTotals.Compute(new[] { line, overDiscounted }));
    }

    [Fact]
    public void Lookups_find_countries_and_symbols()
    {
        Assert.Equal("PKR", WorldData.FindCountry("pakistan")?.CurrencyCode);
        Assert.Null(WorldData.FindCountry("Atlantis"));
        // Currency codes match regardless of case, and an unknown code falls back to the code as
        // given.
        Assert.Equal("£", WorldData.SymbolFor("gbp"));
        Assert.Equal("XYZ", WorldData.SymbolFor("XYZ"));
        Assert.Contains("EUR", WorldData.Currencies);
        Assert.Contains("United Kingdom", CountryList.All);
        Assert.Contains("USD", CurrencyList.All);
    }

    [Fact]
    public void Paths_lie_under_the_data_root_and_exist()
    {
        var root = AppPaths.GetAppDataRoot();
        Assert.Equal(root, Path.GetDirectoryName(AppPaths.GetDatabasePath()));
        Assert.True(Directory.Exists(root));
        Assert.True(Directory.Exists(AppPaths.GetLogoFolder()));
    }
}
