namespace GalviDex.Base.UI.Search
{
	public interface IEntityBrowser
	{
		/// <summary>
		/// Starts browsing through a prev/next selector; the flag brings the browser to the front.
		/// </summary>
		void EnterEntityBrowseMode(IPrevNextEntitySelector f, bool bringBrowserToFront);

		/// <summary>
		/// Ends browsing with the same selector passed on entry.
		/// </summary>
		void ExitEntityBrowseMode(IPrevNextEntitySelector f);

		//Je nach Search-Context dürfte eine entityId auch die Datenbankpk abbilden, da muss der Aufrufer aufpassen, dass er die Datentypen kompatibel hält!
		void LoadBrowseData(object entityId);
	}
}
