namespace GalviDex.Base
{
	/// <summary>
	/// An entity whose key can be kept in a settings store (see GalviDex.Platform.ActiveEntity and
	/// SelectedEntity).
	/// </summary>
	public interface ISettingBound
	{
	}

	/// <summary>
	/// The key is kept in TempSettings under the returned setting name, e.g. "ActivePartID".
	/// </summary>
	public interface ITempSettingBound : ISettingBound
	{
		string SettingName();
	}

	/// <summary>
	/// The key is kept in AppUserSelections under the returned selection name, e.g. "SelPartID".
	/// </summary>
	public interface IAppUserSelectionBound : ISettingBound
	{
		string SelectionName();
	}
}
