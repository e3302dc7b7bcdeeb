/*
 * Reads and writes the application settings row, with each call on its own short-lived context
 * from the factory. GetAsync creates and saves a default row when none exists and returns an
 * entity no longer tracked, so changes reach the database only when passed back to SaveAsync.
 */
using Microsoft.EntityFrameworkCore;
using TimelineInvoice.Core.Entities;
using TimelineInvoice.Core.Services;

namespace TimelineInvoice.Data.Repositories;

public class AppSettingsRepository : IAppSettingsRepository
{
    private readonly IDbContextFactory<AppDbContext> _factory;

    public AppSettingsRepository(IDbContextFactory<AppDbContext> factory)
    {
        _factory = factory;
    }

    public async Task<AppSettings> GetAsync()
    {
        await using var db = await _factory.CreateDbContextAsync();
        var settings = await db.AppSettings.FirstOrDefaultAsync();
        if (settings == null)
        {
            settings = new AppSettings();
            db.AppSettings.Add(settings);
            await db.SaveChangesAsync();
        }
        return settings;
    }

    public async Task SaveAsync(AppSettings settings)
    {
        await using var db = await _factory.CreateDbContextAsync();
        // Update marks every property as modified, and AppDbContext keeps the stored CreatedAt.
        db.AppSettings.Update(settings);
        await db.SaveChangesAsync();
    }
}
