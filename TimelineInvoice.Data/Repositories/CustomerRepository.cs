/*
 * Reads and writes customers with EF Core, creating a short-lived context from the factory in
 * every method, so the entities it returns are detached. Lists come back ordered by name, and
 * search matches the trimmed term as a substring of the name, company name, email or phone. Delete
 * only sets IsDeleted on the row and does not remove it.
 */
using TimelineInvoice.Core.Entities;
using TimelineInvoice.Core.Services;
using Microsoft.EntityFrameworkCore;

namespace TimelineInvoice.Data.Repositories;

public class CustomerRepository : ICustomerRepository
{
    private readonly IDbContextFactory<AppDbContext> _factory;

    public CustomerRepository(IDbContextFactory<AppDbContext> factory) => _factory = factory;

    public async Task<IReadOnlyList<Customer>> GetAllAsync()
    {
        await using var db = await _factory.CreateDbContextAsync();
        return await db.Customers.OrderBy(c => c.Name).ToListAsync();
    }

    public async Task<Customer?> GetByIdAsync(int id)
    {
        await using var db = await _factory.CreateDbContextAsync();
        return await db.Customers.FirstOrDefaultAsync(c => c.Id == id);
    }

    public async Task<IReadOnlyList<Customer>> SearchAsync(string term)
    {
        // A null, empty or whitespace term falls back to the full list ordered by name.
        if (string.IsNullOrWhiteSpace(term))
            return await GetAllAsync();
        // After trimming, a term of " ann " builds the pattern %ann%.
        var t = term.Trim();
        await using var db = await _factory.CreateDbContextAsync();
        return await db.Customers
            .Where(c =>
                EF.Functions.Like(c.Name, $"%{t}%") ||
                (c.CompanyName != null && EF.Functions.Like(c.CompanyName, $"%{t}%")) ||
                (c.Email != null && EF.Functions.Like(c.Email, $"%{t}%")) ||
                (c.Phone != null && EF.Functions.Like(c.Phone, $"%{t}%")))
            .OrderBy(c => c.Name)
            .ToListAsync();
    }

    public async Task<Customer> AddAsync(Customer entity)
    {
        await using var db = await _factory.CreateDbContextAsync();
        db.Customers.Add(entity);
        await db.SaveChangesAsync();
        return entity;
    }

    public async Task UpdateAsync(Customer entity)
    {
        await using var db = await _factory.CreateDbContextAsync();
        // Update marks the detached entity as modified, so all of its columns are written.
        db.Customers.Update(entity);
        await db.SaveChangesAsync();
    }

    public async Task DeleteAsync(int id)
    {
        await using var db = await _factory.CreateDbContextAsync();
        var e = await db.Customers.FirstOrDefaultAsync(c => c.Id == id);
        // An id with no matching row is ignored, with no exception and no save.
        if (e != null) { e.IsDeleted = true; await db.SaveChangesAsync(); }
    }
}
