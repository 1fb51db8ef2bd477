using System.Data;
using System.Data.Common;

namespace GalviDex.Base
{
	/// <summary>
	/// Helper class to extract information about the field schema of a table. Sometimes fields of the db schema are extended by users, for instance
	/// supporting longer stored text. This class allows to find out the maximum field length for a field property.
	/// </summary>
	public class FieldProperties
	{
		/// <summary>Holds the field schema information.</summary>
		private DataRow _fieldSchema;

		/// <summary>
		/// Initializes and instance with
		/// </summary>
		/// <param name="wtdp">DataProvider to be queried.</param>
		/// <param name="tableName">Name of the table containing the field schema.</param>
		/// <param name="fieldName">Field name of the field to be analyzed.</param>
		public FieldProperties(WTDataProvider wtdp, string tableName, string fieldName)
		{
			// The schema row is fetched once here; both properties read from this stored row on
			// every access.
			_fieldSchema = wtdp.GetFieldProperties(tableName, fieldName);
		}

		/// <summary>
		/// Relayed from the schema data table.
		/// </summary>
		public string ColumnName
		{
			get
			{
				return (string)_fieldSchema["ColumnName"];
			}
		}

		/// <summary>
		/// Relayed from the schema data table.
		/// </summary>
		public int ColumnSize
		{
			get
			{
				// The cast unboxes and throws unless the schema value is a boxed int, e.g. when it
				// holds DBNull.
				return (int)_fieldSchema["ColumnSize"];
			}
		}
		
	}	
}
