using TimelineInvoice.Core.Entities;

namespace TimelineInvoice.Core.Services;

/// <summary>
/// Storage of customers; deleted customers are hidden from every read.
/// </summary>
public interface ICustomerRepository
{
    Task<IReadOnlyList<Customer>> GetAllAsync();

    Task<Customer?> GetByIdAsync(int id);

    Task<IReadOnlyList<Customer>> SearchAsync(string term);

    Task<Customer> AddAsync(Customer entity);

    Task UpdateAsync(Customer entity);

    Task DeleteAsync(int id);
}
