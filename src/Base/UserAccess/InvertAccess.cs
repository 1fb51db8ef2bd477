/*
 * Access provider that reports the opposite of a wrapped provider and follows its change events,
 * so it flips whenever the wrapped one does.
 */
namespace GalviDex.Base.UserAccess
{
	public sealed class InvertAccess : AccessProviderBase
	{
		readonly IAccessProvider baseAccessProvider;

		public InvertAccess(IAccessProvider _baseAccessProvider)
		{
			baseAccessProvider = _baseAccessProvider;
			IsAllowed = !baseAccessProvider.IsAllowed;
			baseAccessProvider.IsAllowedChanged += (_, b) => { IsAllowed = !b; };
		}

		public override string ToString()
		{
			return $"{GetType().Name}({IsAllowed})<={baseAccessProvider}";
		}
	}
}
