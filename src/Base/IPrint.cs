/*
 * Print contract sharing data via IShareData; WithValues chains into Print with a report tree
 * location.
 */
namespace GalviDex.Base
{
	public interface IPrint : IShareData
	{
        IPrint WithValues(params object[] val);

        void Print(string reportTreeLocation);
    }
}
