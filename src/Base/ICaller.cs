/*
 * Contract with a single UpdateCaller method for implementers to provide.
 */
namespace GalviDex.Base
{
    public interface ICaller
    {
        void UpdateCaller();
    }
}
