using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using GalviDex.Base;
using Xunit;

namespace GalviDex.Tests
{
    /// <summary>The rules the data layer rests on, through the program's provider on the back end (table Commissions).</summary>
    [Collection("App")]
    public class DataProviderTests
    {
        private static WTDataProvider WTDP => DrabeRel.WTDP;
        private const string Insert = "INSERT INTO Commissions (Caption, State) VALUES (@Caption, @State)";
        private const string Count = "SELECT COUNT(*) FROM Commissions WHERE Caption = @Caption";
        private static readonly string[] Names = { "@Caption", "@State" }, ByCaption = { "@Caption" };

        /// <summary>
        /// The GUID in "N" form gives each call its own caption, and every query filters on it, so
        /// rows of other tests and earlier runs never count.
        /// </summary>
        private static string NewCaption() => "T2-" + Guid.NewGuid().ToString("N");

        [Fact]
        public void ParametersByNameAndPositionTakeNullEnumAndDateTimeToTheSecond()
        {
            string caption = NewCaption();
            var start = new DateTime(2024, 2, 29, 13, 14, 15, 678);
            WTDP.ExecuteNonQuery("INSERT INTO Commissions (Caption, Subject, AddressNr, DateStart, State) VALUES (@Caption, @Subject, @AddressNr, @DateStart, @State)",
                new[] { "@Caption", "@Subject", "@AddressNr", "@DateStart", "@State" },
                new object[] { caption, null, null, start, DataSourceDBInfo.DBType.SQLServer });

            // The values bind to the ? markers by their order in the array, since the names p1 and
            // p2 appear nowhere in the SQL. The row is found by DateStart = start, so the
            // parameter is cut to the second just as the stored value was.
            using (DataTable dt = WTDP.FillDataTable("SELECT Subject, AddressNr, DateStart, State FROM Commissions WHERE Caption = ? AND DateStart = ? AND Subject IS NULL",
                new[] { "p1", "p2" }, new object[] { caption, start }))
            {
                DataRow dr = Assert.Single(dt.Rows.Cast<DataRow>());
                Assert.Equal(new DateTime(2024, 2, 29, 13, 14, 15), dr["DateStart"]);
                Assert.Equal(DataSourceDBInfo.DBType.SQLServer, WTDataProvider.GetFieldValue<DataSourceDBInfo.DBType>(dr, "State"));
                // DBNull comes back as null / default(T)
                Assert.Null(WTDataProvider.GetFieldValue<string>(dr, "Subject"));
                Assert.Null(WTDataProvider.GetFieldValue(dr, "AddressNr"));
                Assert.Null(WTDataProvider.GetFieldValue<int?>(dr, "AddressNr"));
                // default(int) for DBNull is 0, which cannot be told from a stored 0; read as int?
                // where that matters.
                Assert.Equal(0, WTDataProvider.GetFieldValue<int>(dr, "AddressNr"));
            }
        }

        [Fact]
        public void ScalarsTellARowFromNoRowAndFromNull()
        {
            string caption = NewCaption();
            WTDP.ExecuteNonQuery(Insert, Names, new object[] { caption, 7 });
            const string from = " FROM Commissions WHERE Nr = (SELECT MAX(Nr) FROM Commissions)";    // the row just inserted

            Assert.Equal(7, WTDP.GetScalar<int>("SELECT State" + from));
            // AddressNr of that row is NULL, so the fallback -1 comes back.
            Assert.Equal(-1, WTDP.GetScalar("SELECT AddressNr" + from, -1));
            // No row also gives the fallback, so GetScalar with a default tells neither case from
            // the other.
            Assert.Equal(-1, WTDP.GetScalar("SELECT State FROM Commissions WHERE Caption = @Caption", ByCaption, new object[] { "none" }, -1));
            // State was stored from an int, and it is read here as long, so the value is converted
            // to the requested type.
            Assert.True(WTDP.TryGetScalar("SELECT State" + from, out long state));
            Assert.Equal(7L, state);
            Assert.False(WTDP.TryGetScalar("SELECT AddressNr" + from, out int _));
            Assert.True(WTDP.ScalarExists("SELECT State" + from));
            Assert.False(WTDP.ScalarExists("SELECT AddressNr" + from));
            // Only ExecuteScalar tells them apart: it gives null for no row and DBNull for a NULL
            // field.
            Assert.Null(WTDP.ExecuteScalar("SELECT State FROM Commissions WHERE Caption = @Caption", ByCaption, new object[] { "none" }));
            Assert.IsType<DBNull>(WTDP.ExecuteScalar("SELECT AddressNr" + from));
        }

        [Fact]
        public void TransactionsUnderTheLockCommitOrRollBack()
        {
            string caption = NewCaption();
            using (WTDP.GetLock())
            {
                DbConnection conn = WTDP.GetConnection(true);
                try
                {
                    DbTransaction trans = conn.BeginTransaction();
                    WTDP.ExecuteNonQuery(Insert, Names, new object[] { caption, 1 }, conn, trans);
                    // The count goes through the same connection and transaction, so it sees the
                    // row not yet committed.
                    Assert.Equal(1, Convert.ToInt32(WTDP.ExecuteScalar(WTDP.GetCommand(Count, ByCaption, new object[] { caption }), conn, trans)));
                    trans.Rollback();

                    trans = conn.BeginTransaction();
                    // commitTransaction: true commits inside the call. The row with State 1 was
                    // rolled back before, so it never shows.
                    WTDP.ExecuteNonQuery(Insert, Names, new object[] { caption, 2 }, conn, trans, commitTransaction: true);
                }
                finally
                {
                    // This is in finally so that a failing assertion still gives the connection
                    // back.
                    WTDP.ReleaseConnection(conn);
                }
            }
            // This runs outside the lock; useTransaction lets the provider open and commit a
            // transaction of its own.
            WTDP.ExecuteNonQuery(Insert, Names, new object[] { caption, 3 }, useTransaction: true);

            using (DataTable dt = WTDP.FillDataTable("SELECT State FROM Commissions WHERE Caption = @Caption ORDER BY State", ByCaption, new object[] { caption }))
                Assert.Equal(new[] { 2, 3 }, dt.Rows.Cast<DataRow>().Select(r => r.FValue<int>("State")));
        }

        [Fact]
        public void AnotherThreadsCommandWaitsWhileATransactionHoldsTheLock()
        {
            string caption = NewCaption();
            Task<int> other;
            using (WTDP.GetLock())
            {
                // The start opened the shared connection, which every call without a connection of its own uses.
                DbConnection conn = WTDP.GetConnection();
                Assert.Same(WTDP.WTConnection, conn);
                using (DbTransaction trans = conn.BeginTransaction())
                {
                    WTDP.ExecuteNonQuery(Insert, Names, new object[] { caption, 1 }, conn, trans);
                    // The query starts on another thread while this thread holds the lock and the
                    // transaction is open.
                    other = Task.Run(() => WTDP.GetScalar<int>(Count, ByCaption, new object[] { caption }));
                    // The 500 ms wait must time out. The other command waits for the lock instead
                    // of running inside the uncommitted transaction.
                    Assert.False(other.Wait(500), "a command of another thread ran inside the transaction");
                    trans.Commit();
                }
            }
            // It runs only after the commit and after the lock is released, so it counts the
            // committed row: 1.
            Assert.Equal(1, other.Result);
        }
    }
}
