using System;
using System.Data;
using System.Data.Common;
using System.Reflection;
using GalviDex.Data;
using DataViewRowState = System.Data.DataViewRowState;

namespace GalviDex.Base
{
    public class WTDataSet : IDisposable
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public DbDataAdapter DataAdapter { get; }

        public readonly DataSet DataSet;

        /// <summary>
        /// Construct a custom DataSet from the db.
        /// Be sure to define an sql select statement in the DataAdapter
        /// </summary>
        /// <param name="dataAdapter">the adapter to use to select records</param>
        public WTDataSet(DbDataAdapter dataAdapter)
        {
            DataAdapter = dataAdapter;
            DataSet = new DataSet();
        }

        /// <summary>
        /// Fills the "WTTable" table with records from the database.
        /// </summary>
        /// <exception cref="WTDataBoundException"></exception>
        public void FillDataset(DbConnection conn = null)
        {
            try
            {
                if (!IsEmpty())
                {
                    // Clear table before filling it.
                    DefaultTable.Clear();
                }

                if (conn != null)
                {
                    DataAdapter.SelectCommand.Connection = conn;
                    // Fill adds or creates the table named "WTTable". Every other member relies on
                    // that name.
                    DataAdapter.Fill(DataSet, "WTTable");
                }
                else
                {
                    conn = WTDataProvider.GetDefaultInstance().GetConnection();
                    try
                    {
                        DataAdapter.SelectCommand.Connection = conn;
                        DataAdapter.Fill(DataSet, "WTTable");
                    }
                    finally
                    {
                        // This runs even when Fill throws, so the borrowed connection is released
                        // on failure too.
                        WTDataProvider.GetDefaultInstance().ReleaseConnection(conn);
                    }
                }
            }
            catch (SystemException ex)
            {
                throw new WTDataBoundException("Filling DataTable: an error has occured, root cause:\n\t" + ex.Message, ex);
            }
            
        }

        /// <summary>
        /// update Dataset to database
        /// </summary>
        public void Update()
        {
            // Needs insert, update and delete commands on the adapter for the row states present.
            // It throws if "WTTable" does not exist yet.
            DataAdapter.Update(DataSet, "WTTable");
        }

        public bool IsEmpty() {
            return DefaultTable == null || DefaultTable.Rows.Count == 0;
        }

        public void Dispose()
        {
            DataSet.Dispose();
            DataAdapter?.Dispose();
        }

        /// <summary>
        /// Reads from the first row only. Returns null or default when there are no rows or no
        /// table.
        /// </summary>
        public object GetFieldValue(string fieldName) { return IsEmpty() ? null : GetRows()[0].FValue<object>(fieldName); }

        public T GetFieldValue<T>(string fieldName) { return IsEmpty() ? default(T) : WTDataProvider.GetFieldValue<T>(GetRows()[0], fieldName); }

        public DataRowCollection GetRows() => DefaultTable.Rows;

        public DataTable DefaultTable => DataSet.Tables["WTTable"];
        public DataTable GetDefaultTable() => DefaultTable;

        public void MergeRecords(DataTable dtFrom)
        {
            // Merge keeps current values and drops columns that are not in the schema. It then
            // writes the whole table back, so a failed Update leaves the merged rows in memory.
            DefaultTable.Merge(dtFrom, false, MissingSchemaAction.Ignore);
            Update();
        }
    }
}
