namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Returning items is booked like any inserted action.
    /// </summary>
    public interface IActionReturnItemsService : IActionInsertService
    {
    }
}
