/*
 * Integration tests of the data layer against a real SQLite file. Each test first runs the
 * start-up initializer through StartAsync, then drives one repository or service constructed by
 * hand over the shared context factory. It reads results back through a fresh context, sometimes
 * with query filters off to see soft-deleted rows. Dispose tears down the provider and the
 * connection pools before deleting the file.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using TimelineInvoice.Core.Entities;
using TimelineInvoice.Core.Services;
using TimelineInvoice.Data;
using TimelineInvoice.Data.Repositories;
using Xunit;

namespace TimelineInvoice.Tests;

/// <summary>Each test gets its own temporary SQLite file, wired as the example wires the real one.</summary>
public sealed class DataTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test gets its own file name and
    /// starts from an empty database.
    /// </summary>
    private readonly string _path = Path.Combine(Path.GetTempPath(), $"timelineinvoice-{Guid.NewGuid():N}.db");
    private readonly ServiceProvider _services;
    private readonly IDbContextFactory<AppDbContext> _factory;

    public DataTests()
    {
        _services = new ServiceCollection()
            .AddDbContextFactory<AppDbContext>(o => o.UseSqlite($"Data Source={_path}"))
            .BuildServiceProvider();
        _factory = _services.GetRequiredService<IDbContextFactory<AppDbContext>>();
    }

    public void Dispose()
    {
        _services.Dispose();
        // Pooled SQLite connections can keep the file open after the provider is disposed;
        // clearing the pools lets File.Delete remove it.
        SqliteConnection.ClearAllPools();
        File.Delete(_path);
    }

    private async Task StartAsync()
    {
        await using var db = await _factory.CreateDbContextAsync();
        await DatabaseInitializer.InitializeAsync(db);
    }

    [Fact]
    public async Task Startup_creates_the_schema_and_seeds_each_settings_row_once()
    {
        await StartAsync();
        // Running start-up twice shows it can be repeated: the single-row assertions below would
        // fail if the second run seeded again.
        await StartAsync();

        await using var db = await _factory.CreateDbContextAsync();
        var company = Assert.Single(await db.CompanySettings.ToListAsync());
        Assert.Equal(("INV-", "QUO-", "USD"), (company.InvoicePrefix, company.QuotationPrefix, company.Currency));
        Assert.Single(await db.AppSettings.ToListAsync());
    }

    [Fact]
    public async Task Company_settings_save_keeps_CreatedAt_and_moves_UpdatedAt()
    {
        await StartAsync();
        var repository = new CompanySettingsRepository(_factory);
        var settings = await repository.GetAsync();
        var (created, updated) = (settings.CreatedAt, settings.UpdatedAt);

        settings.Name = "Timeline Studio";
        // CreatedAt is blanked before saving, yet the stored value must equal the original, so the
        // save does not take CreatedAt from the caller.
        settings.CreatedAt = default;
        await repository.SaveAsync(settings);

        var stored = await repository.GetAsync();
        Assert.Equal("Timeline Studio", stored.Name);
        Assert.Equal(created, stored.CreatedAt);
        Assert.True(stored.UpdatedAt > updated);
    }

    [Fact]
    public async Task Welcome_is_pending_on_a_new_database_until_marked()
    {
        await StartAsync();
        IAppSettingsService service = new AppSettingsService(new AppSettingsRepository(_factory));

        Assert.False(await service.IsWelcomeCompletedAsync());
        await service.MarkWelcomeCompletedAsync();
        Assert.True(await service.IsWelcomeCompletedAsync());
    }

    [Fact]
    public async Task Customers_are_added_searched_updated_and_soft_deleted()
    {
        await StartAsync();
        ICustomerRepository repository = new CustomerRepository(_factory);
        var zoe = await repository.AddAsync(new Customer { Name = "Zoe", CompanyName = "Northwind Ltd" });
        var adam = await repository.AddAsync(new Customer { Name = "Adam", Email = "adam@example.com" });
        Assert.NotEqual(0, zoe.Id);

        // The search term is trimmed and is also matched against the company name; a blank term
        // returns everyone, ordered by name rather than by insertion order.
        Assert.Equal(new[] { "Zoe" }, (await repository.SearchAsync("  wind ")).Select(c => c.Name));
        Assert.Equal(new[] { "Adam", "Zoe" }, (await repository.SearchAsync(" ")).Select(c => c.Name));

        adam.Phone = "555-0100";
        await repository.UpdateAsync(adam);
        Assert.Equal("555-0100", (await repository.GetByIdAsync(adam.Id))?.Phone);

        // Deleting only flags the row: it disappears from GetAllAsync and GetByIdAsync but is
        // still found with the query filters ignored.
        await repository.DeleteAsync(zoe.Id);
        Assert.Equal(new[] { "Adam" }, (await repository.GetAllAsync()).Select(c => c.Name));
        Assert.Null(await repository.GetByIdAsync(zoe.Id));
        await using var db = await _factory.CreateDbContextAsync();
        Assert.True((await db.Customers.IgnoreQueryFilters().SingleAsync(c => c.Id == zoe.Id)).IsDeleted);
    }

    [Fact]
    public async Task Sample_data_loads_once_with_computed_totals()
    {
        await StartAsync();
        ISampleDataService service = new SampleDataService(_factory);
        Assert.False(await service.IsLoadedAsync());

        await service.LoadAsync();
        // A second load must add nothing, so the counts below are those of exactly one seeding.
        await service.LoadAsync();

        Assert.True(await service.IsLoadedAsync());
        await using var db = await _factory.CreateDbContextAsync();
        Assert.Equal((5, 10, 5, 3, 3), (await db.Customers.CountAsync(), await db.Items.CountAsync(),
            await db.Invoices.CountAsync(), await db.Quotations.CountAsync(), await db.Payments.CountAsync()));
        var invoice = await db.Invoices.Include(i => i.Items).SingleAsync(i => i.Number == "INV-000002");
        Assert.Equal(2, invoice.Items.Count);
        // The stored header totals must match a recomputation from the stored lines, and the due
        // amount must equal the grand total less what has been paid.
        var totals = DocumentTotals.Compute(invoice.Items.Select(l => new LineInput(l.Quantity, l.UnitPrice, l.Discount, l.TaxPercent)));
        Assert.Equal(totals.GrandTotal, invoice.GrandTotal);
        Assert.Equal(invoice.GrandTotal - invoice.PaidAmount, invoice.DueAmount);
    }
}
