namespace GalviDex.Base
{
	/// <summary>
	/// Zero makes LanriNor the default host.
	/// </summary>
	public enum hostApp
	{
		LanriNor = 0,
		WinNC = 1,
	}
}
