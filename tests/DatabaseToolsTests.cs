using System.Data;
using GalviDex.Base;
using Xunit;

namespace GalviDex.Tests
{
    /// <summary>Connection strings and links (GenericDataSource) and schema meta (DBMetaConfigReaders).</summary>
    [Collection("App")]
    public class DatabaseToolsTests
    {
        [Fact]
        public void LinksAndConnectionStringsChooseTheProvider()
        {
            // The start's path: the front end's link WTData names the back-end file.
            WTDataProvider linked = DrabeRel.LanriNorDataProvider.GetInstanceForLink("WTData");
            Assert.IsType<WTOleDbDataProvider>(linked);
            Assert.Equal(DrabeRel.WTDP.Datasource, linked.Datasource);

            // A link to a server (ODBC connect string without "ODBC;") and a Jet OLE DB string with a workgroup file
            WTDataProvider server = WTDataProvider.GetInstance("DRIVER=SQL Server;SERVER=srv\\WT;DATABASE=WTData;UID=wt;PWD=pw");
            Assert.IsType<WTMSSQLDataProvider>(server);
            Assert.Equal("srv\\WT", server.ServerPath);
            var jet = Assert.IsType<WTOleDbDataProvider>(WTDataProvider.GetInstance(
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"C:\\db\\WTData.mdb\";Jet OLEDB:System Database=C:\\db\\System.mdw"));
            // The quotes around Data Source are dropped; the workgroup file comes from "Jet
            // OLEDB:System Database".
            Assert.Equal(("C:\\db\\WTData.mdb", "C:\\db\\System.mdw"), (jet.Datasource, jet.SysDBPath));

            var gds = new GenericDataSource("Data Source=srv;Initial Catalog=WTData;User Id=wt;Password=pw");
            // RequiresAuth is true because a User Id and a Password are given.
            Assert.Equal((ConnectionTypes.SQLClient, "WTData", "wt", true), (gds.ConnectionType, gds.Database, gds.UserId, gds.RequiresAuth));
        }

        [Fact]
        public void SchemaReaderDescribesFieldsOfTheBackEnd()
        {
            var reader = new DBMetaSchemaConfigReader(DrabeRel.WTDP);
            Assert.False(reader.IsOracle);

            var name = (DBFieldMetaDefinition)reader.GetFieldDefinition("JobMaster", "Name");
            Assert.Equal((DbType.String, 255, false), (name.Type, name.Length, name.Required));
            var preset = (DBFieldMetaDefinition)reader.GetFieldDefinition("JobMaster", "Preset");
            // The default is compared as text, and ?. makes a missing default give null instead of
            // throwing.
            Assert.Equal((DbType.Boolean, true, "0"), (preset.Type, preset.Required, preset.DefaultValue?.ToString()));
            Assert.Equal(new[] { "MainVersion", "Version" }, reader.GetFields("WTData"));
            // An unknown field throws and does not give null.
            Assert.Throws<WTDataException>(() => reader.GetFieldDefinition("WTData", "NoSuchField"));
        }
    }
}
