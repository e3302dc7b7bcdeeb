/*
 * Keeps one company settings row through EF Core, opening a new context from the factory for each
 * call so no tracked state is shared between calls. GetAsync creates and saves a default row on
 * first read, so later reads and SaveAsync work on an existing record.
 */
using TimelineInvoice.Core.Entities;
using TimelineInvoice.Core.Services;
using Microsoft.EntityFrameworkCore;

namespace TimelineInvoice.Data.Repositories;

public class CompanySettingsRepository : ICompanySettingsRepository
{
    private readonly IDbContextFactory<AppDbContext> _factory;

    public CompanySettingsRepository(IDbContextFactory<AppDbContext> factory) => _factory = factory;

    public async Task<CompanySettings> GetAsync()
    {
        await using var db = await _factory.CreateDbContextAsync();
        var settings = await db.CompanySettings.FirstOrDefaultAsync();
        if (settings == null)
        {
            // The default row is saved at once, so the next call finds and returns this same row.
            settings = new CompanySettings { Currency = "USD", InvoicePrefix = "INV-", QuotationPrefix = "QUO-" };
            db.CompanySettings.Add(settings);
            await db.SaveChangesAsync();
        }
        return settings;
    }

    public async Task SaveAsync(CompanySettings settings)
    {
        await using var db = await _factory.CreateDbContextAsync();
        // Update attaches the detached entity and marks every property as modified, since this
        // context did not load it.
        db.CompanySettings.Update(settings);
        await db.SaveChangesAsync();
    }
}
