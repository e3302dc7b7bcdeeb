namespace TimelineInvoice.Core.Services;

/// <summary>
/// Seeds the demo dataset once and tells whether it has been seeded.
/// </summary>
public interface ISampleDataService
{
    Task<bool> IsLoadedAsync();

    Task LoadAsync();
}
