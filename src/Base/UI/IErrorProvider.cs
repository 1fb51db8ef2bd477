/*
 * Error provider contract: set a result, reset it, and query HasError.
 */
namespace GalviDex.Base.UI
{
    public interface IErrorProvider
    {
        void SetResult(object result);

        void Reset();

        bool HasError { get; }
    }
}
