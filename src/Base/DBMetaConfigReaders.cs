using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Protection;
using GalviDex.Base.Components;

namespace GalviDex.Base
{
    /// <summary>
    /// All DB Oriented Meta information readers are based on this abstract class.
    /// Its duties are to supply Meta infromation about DB, te get:
    /// <see cref="DBFieldMetaDefinition">DB field definitions (as "type" of data property): size, type specification etc</see>
    /// <see cref="GetFields">List of names of fields in the table</see>
    /// </summary>
    public abstract class DBMetaConfigReader
    {
        /// <summary>
        /// If any Db Field is OLD_MEMO -> found -> it will default to this value
        /// trying to create Fixed length Varchars of more than this length
        /// </summary>
        protected const int MAX_LONGVARCHAR_LENGTH = 4096;

        /// <summary>
        /// Shortcut method to retrieve standart WF for field name in DB
        /// </summary>
        /// <param name="fieldName">Field Name to brace with WF</param>
        /// <returns>Field name WF</returns>
        public static string WrapFName(string fieldName)
        {
            // Wraps the name in square brackets so names with spaces or reserved words can be used
            // in SQL.
            return fieldName.WrapSquareBrackets();
        }

        /// <summary>
        /// Shortcut method to remove standart WF for field name in DB
        /// </summary>
        /// <param name="fieldName">Field Name to unbrace from WF</param>
        /// <returns>unwrapped Field name</returns>
        public static string UnwrapFName(string fieldName)
        {
            // A null name returns null instead of throwing.
            return fieldName == null ? null : fieldName.UnwrapSquareBrackets();
        }

        /// <summary>
        /// Returns a DBType Definition for the specified field.
        /// </summary>
        /// <param name="tableName">Target table name in the Db</param>
        /// <param name="fieldName">Field name</param>
        /// <returns>DB Field Type definition</returns>
        public abstract DBFieldMetaDefinitionBase GetFieldDefinition(string tableName, string fieldName);

        /// <summary>
        /// Returns true if this Schema Reader is reading schema of an oracle DB
        /// Should be overridden to make a difference for formated SQL construction
        /// [Workaround]
        /// </summary>
        public virtual bool IsOracle { get { return false; } }

        /// <summary>
        /// Returns a list of all field names by tablename
        /// </summary>
        /// <param name="tableName">table name to read field list from</param>
        /// <returns>List of Strings</returns>
        public virtual List<string> GetFields(string tableName)
        {
            // The base class has no field source; only subclasses that override this can list
            // fields.
            throw new NotImplementedException("Error! DBMetaConfigReader.GetFields must be overriden");
        }

        /// <summary>
        /// For debugging purposes only. All schema-driven data is sent to this method.
        /// </summary>
        /// <param name="table">data table to display schema from</param>
        public static void DisplayData(DataTable table)
        {
            Console.WriteLine("== Table: {0}=============================================", table.TableName);
            foreach (DataRow row in table.Rows)
            {
                foreach (DataColumn col in table.Columns)
                {
                    Console.WriteLine("{0} = {1}", col.ColumnName, row[col]);
                }
                Console.WriteLine("============================");
            }
        }
    }

    /// <summary>
    /// Reads required Db Schema directly from the open DB using ADO/OleDb/ODBC/ODP schemata.
    /// </summary>
    public class DBMetaSchemaConfigReader : DBMetaConfigReader
    {
        private WTDataProvider WTDP;
        private DataTable CurrentTableColumnsMeta;

        private string _CurrentTableName;
        private string CurrentTableName
        {
            get { return _CurrentTableName; }
            set
            {
                // The schema query runs only when the table name is non-empty and differs from the
                // cached one, so repeated calls for the same table reuse the cached metadata.
                if (!string.IsNullOrEmpty(value) && value != _CurrentTableName)
                {
                    // Metadata is fetched before the name is stored, so if GetSchema throws, the
                    // old name and old metadata stay in step.
                    this.CurrentTableColumnsMeta = WTDP.GetSchema(WTDataProvider.DbSchemaTarget.Columns, value);
                }
                _CurrentTableName = value;
            }
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="wtdp">WTDataProvider that will be used to retrieve schema from</param>
        public DBMetaSchemaConfigReader(WTDataProvider wtdp)
        {
            WTDP = wtdp;
            // An empty name skips the schema query, so the constructor never touches the database
            // and CurrentTableColumnsMeta stays null until a real table is set.
            CurrentTableName = "";
        }

        private DataRow GetRowByFieldName(DataTable dtMeta, string metaColumnName, string fieldName)
        {
            try
            {
                // Column names are matched ignoring case, and the first match wins if there are
                // several.
                return dtMeta.AsEnumerable()
                    .First(r => string.Equals((string)r[metaColumnName], fieldName, StringComparison.InvariantCultureIgnoreCase));
            }
            catch (InvalidOperationException)
            {
                // First throws when nothing matches; that is turned into null so the caller can
                // report the missing field.
                return null;
            }
        }

        /// <summary>
        /// Returns field definitions, taken from schema (by issuing the query) on-the-fly
        /// </summary>
        /// <param name="tableName">Tablename to read the definitions for</param>
        /// <param name="fieldName">Field name to read the definition for</param>
        public override DBFieldMetaDefinitionBase GetFieldDefinition(string tableName, string fieldName)
        {
            CurrentTableName = tableName;
            // A null CurrentTableColumnsMeta, left when tableName is empty and no table was read
            // before, makes this throw instead of returning null.
            var dr = GetRowByFieldName(CurrentTableColumnsMeta, "COLUMN_NAME", fieldName);
            if (dr == null)
            {
                throw new WTDataException("Field '" + fieldName + "' is not found in table '" + tableName + "'");
            }
            try
            {
                var def = new DBFieldMetaDefinition(
                    fieldName, // name
                    null, // type name
                    WTDP.GetFieldTypeByProviderDbType(dr["DATA_TYPE"]) // type
                    );
                // A DBNull or zero length, as schemas report for non-character columns, leaves
                // Length at its default.
                if (!(dr["CHARACTER_MAXIMUM_LENGTH"] is DBNull) &&
                    (Convert.ToInt32(dr["CHARACTER_MAXIMUM_LENGTH"])) > 0)
                {
                    def.Length = Convert.ToInt32(dr["CHARACTER_MAXIMUM_LENGTH"]);
                }

                def.Required = !(WTDP.IsNullableField(dr["IS_NULLABLE"]));

                var defvalue = dr["COLUMN_DEFAULT"];
                def.DefaultValue = (defvalue is DBNull) ? null : defvalue;
                return def;
            }
            catch (IndexOutOfRangeException e)
            {
                // A missing schema column such as DATA_TYPE raises IndexOutOfRangeException, which
                // is wrapped here with the table and field names.
                throw new WTDataProviderException("Error when getting QueryParametersDefinition for '" + tableName + "." + fieldName + "'", e);
            }

        }


        /// <summary>
        /// Return field names list of tbe given table from RDBS schema
        /// </summary>
        /// <param name="tableName">Table name to retrieve the list from</param>
        /// <returns>List of strings containing table field names</returns>
        public override List<string> GetFields(string tableName)
        {
            CurrentTableName = tableName;
            var fieldNames = new List<string>(CurrentTableColumnsMeta.Rows.Count);
            foreach (DataRow dr in CurrentTableColumnsMeta.Rows)
            {
                fieldNames.Add((string)dr["COLUMN_NAME"]);
            }
            return fieldNames;
        }

        /// <summary>
        /// Returns true if this Schema Reader is reading schema of an oracle DB
        /// [Workaround]
        /// </summary>
        public override bool IsOracle
        {
            get
            {
                try
                {
                    // The Oracle check looks for a WTData table whose MainVersion column maps to
                    // Decimal; any error, including a missing table or field, counts as not
                    // Oracle.
                    return WTDP.TableExists("WTData", true) && (GetFieldDefinition("WTData", "MainVersion").Type == DbType.Decimal);
                }
                catch
                { return false; }
            }
        }
    }
}
