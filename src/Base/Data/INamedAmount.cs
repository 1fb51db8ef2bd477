/*
 * Contract for a settable name paired with an integer amount.
 */
namespace GalviDex.Base.Data
{
    public interface INamedAmount
    {
        string Name { get; set; }
        int Amount { get; set; }
    }
}
