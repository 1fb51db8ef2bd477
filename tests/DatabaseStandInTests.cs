using System;
using System.Data;
using System.IO;
using System.Linq;
using GalviDex.Base;
using GalviDex.Base.Data.ADO;
using Xunit;

namespace GalviDex.Tests
{
    /// <summary>
    /// Issue "database stand-in": the program's own Access-dialect SQL (WTDP.GetQuery) run through WTDataProvider,
    /// linked tables through WTADOExtensions, and the size check of DataSourceDBInfo.
    /// </summary>
    [Collection("App")]
    public class DatabaseStandInTests
    {
        private static WTDataProvider WTDP => DrabeRel.WTDP;

        /// <summary>Runs SQL with ? markers for <paramref name="values"/>.</summary>
        private static void Exec(string sql, params object[] values) =>
            WTDP.ExecuteNonQuery(sql, values.Select((v, i) => "p" + i).ToArray(), values);

        /// <summary>
        /// Ids run from 1,000,000 to 99,999,999. nr + 1 is used too and can reach 100,000,000,
        /// which still fits an int.
        /// </summary>
        private static int NewId() => new Random().Next(1000000, 100000000);

        [Fact]
        public void IifIsNullAndTextPlusOfTheMachineList()
        {
            int nr = NewId();
            Exec("INSERT INTO NCMachines (Nr, Name, Descript) VALUES (?, ?, ?)", nr, "Mill", "5 axes");
            // Descript is NULL here, so the list shows the bare name "Lathe", while "Mill" with a
            // description becomes "Mill - 5 axes".
            Exec("INSERT INTO NCMachines (Nr, Name, Descript) VALUES (?, ?, ?)", nr + 1, "Lathe", null);
            // Machines are listed only through NCRoleMachines, so both are given role 1.
            Exec("INSERT INTO NCRoleMachines (NCMachineNr, UserRoleId) SELECT Nr, 1 FROM NCMachines WHERE Nr IN (?, ?)", nr, nr + 1);

            // As WTControlsExtendedNC fills its machine list, for user Admin (AppUserId 1, role Admins)
            using (DataTable dt = WTDP.FillDataTable(string.Format(WTDP.GetQuery.S_NCMachines(), 1)))
                Assert.Equal(new[] { "Lathe", "Mill - 5 axes" },
                    dt.Rows.Cast<DataRow>().Where(r => r.FValue<int>("Nr") >= nr && r.FValue<int>("Nr") <= nr + 1).Select(r => r.FValue<string>("MachineName")));
        }

        [Fact]
        public void TopAmpersandAndJoinedUpdateOfTheJobQueries()
        {
            int id = NewId();
            Exec("INSERT INTO JobMaster (ID, Name, JobType) VALUES (?, 'JM', 2)", id);
            Exec("INSERT INTO Locations (LocationId, Name, JobMasterId) VALUES (?, 'M1', ?)", id, id);
            Exec("INSERT INTO ToolLists (Nr, Ident) VALUES (?, 'TL')", id);
            Exec("INSERT INTO Jobs (ID, MLocationId, ToolListNr, Status) VALUES (?, ?, ?, 30)", id, id, id);
            for (int i = 0; i < 2; i++)
            {
                Exec("INSERT INTO ToolDuplos (ID, ToolNr, DuploNr) VALUES (?, 1, ?)", id + i, i + 1);
                // Only the first copy has ToolListTool set; the second keeps it NULL.
                Exec("INSERT INTO JobDuplos (ID, JobId, DuploId, ToolListTool) VALUES (?, ?, ?, ?)", id + i, id, id + i, i == 0 ? (object)1 : null);
            }

            // UPDATE Jobs INNER JOIN (ToolDuplos INNER JOIN JobDuplos ...) SET LastUsed = @LastUseDate, as Job.SetToolsLastUsed runs it
            var used = new DateTime(2024, 5, 6, 7, 8, 9);
            Assert.Equal(1, WTDP.ExecuteNonQuery(WTDP.GetQuery.U_ToolDuplosLastUsed(), new[] { "@LastUseDate", "@JobId" }, new object[] { used, id }));
            using (DataTable dt = WTDP.FillDataTable("SELECT LastUsed FROM ToolDuplos WHERE ID IN (?, ?) ORDER BY ID", new[] { "p0", "p1" }, new object[] { id, id + 1 }))
                Assert.Equal(new DateTime?[] { used, null }, dt.Rows.Cast<DataRow>().Select(r => r.FValue<DateTime?>("LastUsed")));

            // 'S' & Jobs.Status of the copies' usage list (ToolDuploUsagesDataGridView's template)
            using (DataTable dt = WTDP.FillDataTable(string.Format(WTDP.GetQuery.S_ToolDuplosUsage(), $" WHERE Jobs.Id = {id}")))
                Assert.Equal(new[] { "S30", "S30" }, dt.Rows.Cast<DataRow>().Select(r => r.FValue<string>("Status")));

            // SELECT TOP 1 ... ORDER BY RND(ID) yields one row of a table of several
            using (DataTable dt = WTDP.FillDataTable(WTDataBound.GetRandomKeyCommandText(WTDP, "ToolDuplos", "ID")))
                Assert.Single(dt.Rows.Cast<DataRow>());
        }

        [Fact]
        public void LinkedTableRoundTripThroughADOExtensions()
        {
            // A new folder for each run. The finally block deletes it with both files.
            string dir = Path.Combine(Path.GetTempPath(), "T2-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string front = Path.Combine(dir, "Front.mdb"), back = Path.Combine(dir, "Back.mdb");
                WTADOExtensions.CreateMdb(front);
                WTADOExtensions.CreateMdb(back);
                WTDataProvider frontDP = WTDataProvider.GetInstance(front), backDP = WTDataProvider.GetInstance(back);
                backDP.ExecuteNonQuery("CREATE TABLE Items (Nr INT, Name VARCHAR(50))");

                // The link lives in Front.mdb, and the table and its rows stay in Back.mdb.
                WTADOExtensions.AddLinkedTable(front, "", back, "Items");
                frontDP.ExecuteNonQuery("INSERT INTO Items (Nr, Name) VALUES (@Nr, @Name)", new[] { "@Nr", "@Name" }, new object[] { 1, "via link" });
                Assert.Equal("via link", backDP.GetScalar<string>("SELECT Name FROM Items WHERE Nr = 1"));
                Assert.Equal(1, frontDP.GetScalar<int>("SELECT COUNT(*) FROM Items"));
                Assert.Equal(back, frontDP.getLinkSource("Items"));
                Assert.Equal(back, WTADOExtensions.GetTableLink(front, "Items"));

                var connW = new MSJetADOConnectionWrapper(front);
                connW.Open();
                try
                {
                    ADOTable link = Assert.Single(WTADOExtensions.GetTables(connW, null, WTADOExtensions.MetaInfo.Tables), t => t.Name == "Items");
                    Assert.Equal(("LINK", back), (link.Type, link.LinkDS));
                    WTADOExtensions.RemoveLinkedTable(connW, "Items");
                }
                finally
                {
                    // This is in finally so that Directory.Delete at the end does not meet an open
                    // file.
                    connW.Close();
                }
                Assert.Null(WTADOExtensions.GetTableLink(front, "Items"));
                Assert.False(frontDP.TableExists("Items", true));
                Assert.True(backDP.TableExists("Items"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void SizeInfoMeasuresTheBackEndAgainstTheEnginesLimit()
        {
            float size = 0, limit = 0;
            string[] targets = null;
            var info = new DataSourceDBInfo(WTDP);

            Assert.True(info.SizeInfo(ref size, ref limit, ref targets));
            // The size is in GiB: the file length divided by 1024 three times, so 1,073,741,824
            // bytes gives 1.0. The limit uses the same unit.
            Assert.Equal(new FileInfo(WTDP.Datasource).Length / 1024f / 1024f / 1024f, size);
            Assert.Equal(1.8f, limit);
            Assert.Equal(new[] { "SQL Server" }, targets);
            Assert.Equal(DataSourceDBInfo.DBType.Access, DataSourceDBInfo.GetLinkDataSourceType(WTDP));
        }
    }
}
