// Stand-in for the Jet OLE DB engine (front end .mde/.mdb files): an ADO.NET provider whose database
// files are SQLite files, run through Mono.Data.Sqlite. This file: the provider factory.
using System.Data.Common;

namespace JetStandIn
{
	public sealed class JetFactory : DbProviderFactory
	{
		public static readonly JetFactory Instance = new JetFactory();

		private JetFactory() { }

		public override DbConnection CreateConnection() => new JetConnection();
		public override DbCommand CreateCommand() => new JetCommand();
		public override DbParameter CreateParameter() => new JetParameter();
		public override DbDataAdapter CreateDataAdapter() => new JetDataAdapter();
	}
}
