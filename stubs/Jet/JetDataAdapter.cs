// Stand-in for the Jet OLE DB engine: data adapter.
using System.Data.Common;

namespace JetStandIn
{
	public sealed class JetDataAdapter : DbDataAdapter
	{
	}
}
