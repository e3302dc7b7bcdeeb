using Microsoft.EntityFrameworkCore;
using TimelineInvoice.Core.Entities;

namespace TimelineInvoice.Data;

public static class DatabaseInitializer
{
    /// <summary>
    /// Apply any pending migrations and seed minimum required records.
    /// Safe to call on every app startup.
    /// </summary>
    public static async Task InitializeAsync(AppDbContext db)
    {
        // Apply migrations (creates the DB/file if it doesn't exist).
        await db.Database.MigrateAsync();

        // Ensure singleton rows exist.
        if (!await db.CompanySettings.AnyAsync())
        {
            // Seeded once; later startups see a row and leave user edits untouched.
            db.CompanySettings.Add(new CompanySettings
            {
                Name = string.Empty,
                Currency = "USD",
                Country = string.Empty,
                InvoicePrefix = "INV-",
                QuotationPrefix = "QUO-"
            });
        }

        // Other code reads the first AppSettings row, so exactly one is expected to exist after
        // startup.
        if (!await db.AppSettings.AnyAsync())
        {
            db.AppSettings.Add(new AppSettings
            {
                AppLockEnabled = false,
                SampleDataLoaded = false,
                WelcomeCompleted = false
            });
        }

        // One save covers both inserts; with nothing added it writes nothing.
        await db.SaveChangesAsync();
    }
}
