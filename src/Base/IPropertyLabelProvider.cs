/*
 * Maps a property name to its label string.
 */
namespace GalviDex.Base
{
	public interface IPropertyLabelProvider
	{
		string GetPropertyLabel(string propertyName);
	}
}
