/*
 * Contract for values tied to a parent through an integer ParentId.
 */
namespace GalviDex.Base
{
	public interface IValueDependent
	{
		int ParentId { get; set; }
	}
}
