/*
 * Form contract with one method that marks the form active or inactive.
 */
namespace GalviDex.Base
{
	public interface IWTForm
	{
		#region Properties

		#endregion Properties

		#region Methods

		void MarkActive(bool isActive);

		#endregion Methods
	}
}
