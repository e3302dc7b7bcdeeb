/*
 * Defines the EF Core model for customers, catalogue items, quotations, invoices, their lines,
 * payments, settings and activity logs. The two SaveChanges overrides call UpdateTimestamps before
 * the base save, so entities deriving from AuditableEntity get their times set without callers
 * doing it. OnModelCreating links documents to their lines and invoices to their payments, hides
 * soft-deleted rows of four entity types, and stores five enum properties as text.
 */
using Microsoft.EntityFrameworkCore;
using TimelineInvoice.Core.Entities;

namespace TimelineInvoice.Data;

public class AppDbContext : DbContext
{
    public AppDbContext(DbContextOptions<AppDbContext> options) : base(options) { }

    /// <summary>
    /// Each property calls Set&lt;T&gt;() on every access rather than holding a stored set.
    /// </summary>
    public DbSet<CompanySettings> CompanySettings => Set<CompanySettings>();
    public DbSet<Customer> Customers => Set<Customer>();
    public DbSet<Item> Items => Set<Item>();
    public DbSet<Quotation> Quotations => Set<Quotation>();
    public DbSet<QuotationItem> QuotationItems => Set<QuotationItem>();
    public DbSet<Invoice> Invoices => Set<Invoice>();
    public DbSet<InvoiceItem> InvoiceItems => Set<InvoiceItem>();
    public DbSet<Payment> Payments => Set<Payment>();
    public DbSet<AppSettings> AppSettings => Set<AppSettings>();
    public DbSet<ActivityLog> ActivityLogs => Set<ActivityLog>();

    public override int SaveChanges()
    {
        UpdateTimestamps();
        return base.SaveChanges();
    }

    public override Task<int> SaveChangesAsync(CancellationToken cancellationToken = default)
    {
        UpdateTimestamps();
        return base.SaveChangesAsync(cancellationToken);
    }

    private void UpdateTimestamps()
    {
        // One timestamp is taken per save, so all rows written together share the same CreatedAt
        // and UpdatedAt value, in UTC.
        var now = DateTime.UtcNow;
        foreach (var entry in ChangeTracker.Entries<AuditableEntity>())
        {
            if (entry.State == EntityState.Added)
            {
                entry.Entity.CreatedAt = now;
                entry.Entity.UpdatedAt = now;
            }
            else if (entry.State == EntityState.Modified)
            {
                entry.Entity.UpdatedAt = now;
                // When a detached entity is attached with Update, its CreatedAt may hold a default
                // value; this stops that value from overwriting the stored creation time. Deleted
                // and Unchanged entries are not touched.
                entry.Property(x => x.CreatedAt).IsModified = false;
            }
        }
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Each line and payment points at its parent through the foreign key, and the parent's
        // Items or Payments collection is the other side of that link.
        modelBuilder.Entity<QuotationItem>()
            .HasOne(qi => qi.Quotation)
            .WithMany(q => q.Items)
            .HasForeignKey(qi => qi.QuotationId);

        modelBuilder.Entity<InvoiceItem>()
            .HasOne(ii => ii.Invoice)
            .WithMany(i => i.Items)
            .HasForeignKey(ii => ii.InvoiceId);

        modelBuilder.Entity<Payment>()
            .HasOne(p => p.Invoice)
            .WithMany(i => i.Payments)
            .HasForeignKey(p => p.InvoiceId);

        // Soft-delete filter
        modelBuilder.Entity<Customer>().HasQueryFilter(c => !c.IsDeleted);
        // Only these four types are filtered; lines and payments are not. Queries must call
        // IgnoreQueryFilters to see deleted rows.
        modelBuilder.Entity<Item>().HasQueryFilter(i => !i.IsDeleted);
        modelBuilder.Entity<Quotation>().HasQueryFilter(q => !q.IsDeleted);
        modelBuilder.Entity<Invoice>().HasQueryFilter(i => !i.IsDeleted);

        // Enum-as-string for readability
        modelBuilder.Entity<Quotation>().Property(q => q.Status).HasConversion<string>();
        // Values are stored by enum member name, so renaming a member leaves existing rows holding
        // a name that no longer converts.
        modelBuilder.Entity<Invoice>().Property(i => i.PaymentStatus).HasConversion<string>();
        modelBuilder.Entity<Item>().Property(i => i.Type).HasConversion<string>();
        modelBuilder.Entity<Item>().Property(i => i.Status).HasConversion<string>();
        modelBuilder.Entity<Payment>().Property(p => p.Method).HasConversion<string>();
    }
}
