/*
 * Used by EF Core design-time tools such as migrations; it ignores args and targets its own SQLite
 * file relative to the working directory.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;

namespace TimelineInvoice.Data;

public class AppDbContextFactory : IDesignTimeDbContextFactory<AppDbContext>
{
    public AppDbContext CreateDbContext(string[] args)
    {
        var optionsBuilder = new DbContextOptionsBuilder<AppDbContext>();
        optionsBuilder.UseSqlite("Data Source=timelineinvoice_designtime.db");
        return new AppDbContext(optionsBuilder.Options);
    }
}
