/*
 * Export contract that shares data through IShareData; WithValues returns an IExport, so calls can
 * be chained before Run.
 */
namespace GalviDex.Base
{
	public interface IExport : IShareData
	{
		//---------------------------------------------------------------------------
		IExport WithValues(params object[] val);

		bool IsAvailable { get; }
		void Run();
		//---------------------------------------------------------------------------
	}
}
