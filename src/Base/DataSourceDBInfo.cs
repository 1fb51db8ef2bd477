using System;
using System.Collections.Generic;

using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
namespace GalviDex.Base
{
	/// <summary>
	/// Helper class to extract meta information about a data source.
	/// </summary>
	public class DataSourceDBInfo
	{
		/// <summary>Supported database backends</summary>
		public enum DBType
		{
			Access = 1,
			SQLServer = 2
		}

		/// <summary>Current DataProvider instance to be used.</summary>
		private WTDataProvider wtdp = null;

		/// <summary>
		/// Initializes a new DatasourceDBInfo instance.
		/// </summary>
		/// <param name="wtdp">Data provider instance pointing at the currently used database handle.</param>
		public DataSourceDBInfo(WTDataProvider wtdp)
		{
			this.wtdp = wtdp;
		}

		/// <summary>
		/// Gets size information about the database. 
		/// </summary>
		/// <param name="CurrentDBSizeInGB">Full database size in gigabyte.</param>
		/// <param name="DBLimitInGB">Maximum database size in gigabyte.</param>
		/// <param name="MigrationTargets">List of database backends to migrate to, if current database limit is nearly reached. (SQL Server only)</param>
		/// <returns>True, is size information has be retrieved successfully, false otherwise.</returns>
		public bool SizeInfo(ref float CurrentDBSizeInGB, ref float DBLimitInGB, ref string[] MigrationTargets)
		{
			// DBSize is divided by 1024 three times, e.g. 1610612736 gives 1.5.
			CurrentDBSizeInGB = (float) wtdp.DBSize / 1024f / 1024f / 1024f;
			// Type() throws for providers other than SQL Server or OleDb, and that exception
			// leaves this method uncaught.
			switch(Type())
			{
				case DBType.Access:
					DBLimitInGB = (float) 1.8;
					MigrationTargets = new string[] {"SQL Server"};
					break;
				case DBType.SQLServer:
					DetectSQLServerLimitsAndMigrationTargets(ref DBLimitInGB, ref MigrationTargets);
					break;
			}
			
			// The limit and targets are set for both known types whatever the size; the result
			// only reports whether a positive size was read.
			return CurrentDBSizeInGB > 0;
		}

		/// <summary>
		/// Detects the size limits of the digital database depending on the SQL server backend.
		/// Additionally, a list of database backends is returned, which are currently supported as migration targets.
		/// </summary>
		/// <param name="DBLimitInGB">Maximum database size in gigabyte.</param>
		/// <param name="MigrationTargets">List of database backends to migrate to, if current database limit is nearly reached.</param>
		private void DetectSQLServerLimitsAndMigrationTargets(ref float DBLimitInGB, ref string[] MigrationTargets)
		{
			string sqlServerEdition;
			System.Version sqlServerVersion;
			// System.Version compares component by component, so "10.50.1600.1" counts as at least
			// "10.50" while "10.0.5500.0" does not.
			System.Version sqlServerVersionChecker = new System.Version("10.50");
			// The query returns a single row, which is read as Rows[0].
			DataTable result = wtdp.FillDataTable("SELECT SERVERPROPERTY ('edition') AS edition, SERVERPROPERTY ('productversion') AS version", null);
			sqlServerEdition = result.Rows[0].Field<string>("edition");
			
			// productversion arrives as dotted numbers such as "10.50.1600.1"; a non-numeric
			// string makes the Version constructor throw.
			sqlServerVersion = new System.Version(result.Rows[0].Field<string>("version"));

			// The edition text is matched case-insensitively, so "Express Edition (64-bit)" is
			// treated as Express.
			if(sqlServerEdition.ToLowerInvariant().Contains("express"))
			{
				if (sqlServerVersion >= sqlServerVersionChecker)
				{
					DBLimitInGB = (float) 9.75;
					MigrationTargets = new string[] { "SQL Server Standard Edition" };
				}
				else
				{
					DBLimitInGB = (float) 3.75;
					MigrationTargets = new string[] { "SQL Server 2008 R2 Express", "SQL Server Standard Edition" };
				}
			}
			else
			{
				// Non-Express editions get a fixed large limit and no migration targets.
				DBLimitInGB = (float)536854528.0;
				MigrationTargets = new string[0];
			}
		}

		/// <summary>
		/// Returns the current database type.
		/// </summary>
		/// <returns>Current database backend type as <see cref="DataSourceDBInfo.DBType"/>.</returns>
		public DataSourceDBInfo.DBType Type()
		{
			if (wtdp is WTMSSQLDataProvider)
				return DBType.SQLServer;
			else if  (wtdp is WTOleDbDataProvider)
				return DBType.Access;
			else throw new NotImplementedException("Other DB types are not supported");
		}

		/// <summary>
		/// Returns the backend type of a linked data source.
		/// </summary>
		/// <param name="wtdp">Data provider pointing to the current database connection.</param>
		/// <returns> Current database backend type as <see cref="DataSourceDBInfo.DBType"/>.</returns>
		public static DataSourceDBInfo.DBType GetLinkDataSourceType(WTDataProvider wtdp)
		{
			string connection = wtdp.Datasource;
			// Any value starting with "driver", in any letter case, is SQL Server; every other
			// string, including "", falls through to Access.
			if (connection.ToLowerInvariant().StartsWith("driver")) // need reverse logic for Access here:
				return DataSourceDBInfo.DBType.SQLServer;
			return DataSourceDBInfo.DBType.Access;
		}

		/// <summary>
		/// String representation of current database type. 
		/// </summary>
		/// <returns>Database type as text.</returns>
		public string TypeAsString()
		{
			// Unlike Type(), any provider that is not SQL Server is reported as "Access" here
			// rather than throwing.
			if (wtdp is WTMSSQLDataProvider)
				return "SQL Server";
			return "Access";
		}

		/// <summary>
		/// Returns a length information data table for each datarow within the requested datatable name.
		/// </summary>
		/// <param name="wtdp">Data provider pointing to the current database connection.</param>
		/// <param name="tableName">Name of the database table to be queried.</param>
		/// <param name="_BLOBFieldName">Name of the field, which length should be determined.</param>
		/// <param name="descriptionFieldName1">A descriptive tag, e.g. a content name, which is field value is retrieved.</param>
		/// <param name="descriptionFieldName2">A descriptive tag, e.g. a content revision number, which is field value is retrieved.</param>
		/// <param name="BLOBSizeLimit">Limit length to be detected. Used to filter data rows below this limit.</param>
		/// <param name="wherePart">Standard sql where condition e.g. superior_pfn = 'ABCD' </param>
		/// <returns>Returns a DataTable, which contains a reduced specification columns and the length information for each datatable row. 
		///			 All rows, which just have a <paramref name="_BLOBFieldName"/> length less or equal to the <paramref name="BLOBSizeLimit"/>
		///			 are not included.
		/// </returns>
		public static DataTable BLOBLenDataSet(WTDataProvider wtdp, string tableName, string _BLOBFieldName, string descriptionFieldName1, string descriptionFieldName2, int BLOBSizeLimit, string wherePart)
		{
			// wherePart is passed without the WHERE keyword; an empty string adds no filter.
			string strSQL = String.Format("SELECT {0}, {1}, {2} FROM {3} {4};",
												_BLOBFieldName,
												descriptionFieldName1,
												descriptionFieldName2,
												tableName,
												wherePart == "" ? "" : "WHERE "  + wherePart);
			
			DataTable dtBLOBs = wtdp.FillDataTable(strSQL);
			// The length column is added after the fill, so it is computed locally rather than
			// requested from the database.
			dtBLOBs.Columns.Add("BLOBLen", typeof(System.Int32));

			// The loop walks backwards, so removing a row does not shift the indexes of rows still
			// to be visited.
			for (int i = dtBLOBs.Rows.Count - 1; i > -1; i--)
			{				
				var dr = dtBLOBs.Rows[i];
				// A missing BLOB counts as length 0, so such rows are removed whenever the limit
				// is zero or more.
				dr["BLOBLen"] = WTDataProvider.GetFieldValue<byte[]>(dr, _BLOBFieldName)?.Length ?? 0;
				// A length equal to the limit is removed too; only rows strictly longer than the
				// limit remain.
				if (WTDataProvider.GetFieldValue<Int32>(dr, "BLOBLen") <= BLOBSizeLimit)
					dtBLOBs.Rows.Remove(dr);
			}

			return dtBLOBs;
		}
	}
}
