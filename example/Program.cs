// The caller's part: wire the factory and the real classes over the user's database, start it up,
// seed the sample data on first run, then read a few things back.
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using TimelineInvoice.Core.Services;
using TimelineInvoice.Data;
using TimelineInvoice.Data.Repositories;

// Each repository and service is registered as a singleton built over the context factory rather
// than over one long-lived context, matching how the tests construct them by hand.
await using var services = new ServiceCollection()
    .AddDbContextFactory<AppDbContext>(o => o.UseSqlite($"Data Source={AppPaths.GetDatabasePath()}"))
    .AddSingleton<IAppSettingsRepository, AppSettingsRepository>()
    .AddSingleton<ICompanySettingsRepository, CompanySettingsRepository>()
    .AddSingleton<ICustomerRepository, CustomerRepository>()
    .AddSingleton<IAppSettingsService, AppSettingsService>()
    .AddSingleton<ICompanySettingsService, CompanySettingsService>()
    .AddSingleton<ISampleDataService, SampleDataService>()
    .BuildServiceProvider();

var factory = services.GetRequiredService<IDbContextFactory<AppDbContext>>();
// The schema and the single settings rows must exist before any repository reads them; the tests
// show that a second start-up adds no duplicate rows.
await using (var db = await factory.CreateDbContextAsync())
    await DatabaseInitializer.InitializeAsync(db);

var appSettings = services.GetRequiredService<IAppSettingsService>();
// The welcome flag is set only after loading returns, so a run that fails while seeding tries
// again on the next start.
if (!await appSettings.IsWelcomeCompletedAsync())
{
    Console.WriteLine("First run: loading the sample data.");
    await services.GetRequiredService<ISampleDataService>().LoadAsync();
    await appSettings.MarkWelcomeCompletedAsync();
}

Console.WriteLine("Customers:");
// Soft-deleted customers are left out of this list.
foreach (var customer in await services.GetRequiredService<ICustomerRepository>().GetAllAsync())
    Console.WriteLine($"  {customer.Name} ({customer.CompanyName})");

var company = await services.GetRequiredService<ICompanySettingsRepository>().GetAsync();
await using (var db = await factory.CreateDbContextAsync())
{
    // Deleted invoices keep their numbers, so they count towards the highest one.
    var numbers = await db.Invoices.IgnoreQueryFilters().Select(i => i.Number).ToListAsync();
    // ParseSequence yields 0 for a number with another prefix, and DefaultIfEmpty(0) keeps Max
    // from throwing on an empty table, so a database with no invoices counts on from 0.
    var max = numbers.Select(n => DocumentNumbering.ParseSequence(company.InvoicePrefix, n)).DefaultIfEmpty(0).Max();
    Console.WriteLine($"Next invoice number: {DocumentNumbering.Next(company.InvoicePrefix, max)}");
}

// An empty list means every check passed; otherwise the messages are joined into one line.
var errors = await services.GetRequiredService<ICompanySettingsService>().ValidateAsync(company);
Console.WriteLine(errors.Count == 0 ? "Company settings are valid." : "Company settings: " + string.Join(" ", errors));
