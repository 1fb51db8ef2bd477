using System;
using System.Collections.Generic;
using System.Linq;

namespace GalviDex.Base.Data.ADO
{
	/// <summary>
	/// Represents table in ADO database
	/// </summary>
	public class ADOTable : IComparable<ADOTable>, IComparable
	{
		/// <summary>
		/// Name of this table
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Type of this table
		/// </summary>
		public string Type { get; set; }

        /// <summary>
        /// DataSource of linked table, if this table is linked
        /// </summary>
        public string LinkDS { get; set; }

        /// <summary>
        /// Collection of columns of this table
        /// </summary>
        public List<ADOColumn> Columns { get; set; }

        /// <summary>
        /// Collection of keys of this table
        /// </summary>
        public List<ADOKey> Keys { get; set; }

        /// <summary>
        /// The lists are kept by reference, not copied. Columns and Keys must be non-null for
        /// ToString and the autoincrement members.
        /// </summary>
        public ADOTable(String name,
                        String type,
                        String linkDS,
                        List<ADOColumn> columns,
                        List<ADOKey> keys)
		{
			Name = name;
			Type = type;
            LinkDS = linkDS;
            Columns = columns;
			Keys = keys;
		}

		public int CompareTo(ADOTable other)
		{
			// Orders tables by Name using culture-sensitive string comparison; this table's Name
			// must not be null.
			return this.Name.CompareTo(other.Name);
		}

		public int CompareTo(object obj)
		{
			return CompareTo(obj as ADOTable);
		}

		/// <summary>
		/// Checks flags wheter any column of this table is auto-increment one.
		/// </summary>
		public bool HasAutoincrementColumn => Columns.Exists(col => col.IsAutoincrementColumn);

		/// <summary>
		/// Returns the first column of this table, which is auto-increment one.
		/// </summary>
		public ADOColumn AutoincrementColumn => Columns.First(col => col.IsAutoincrementColumn);

		public override string ToString()
		{
			// E.g. "ADOTable(Orders) is TABLE:Cols[3]/Keys[1]". The "=>" and LinkDS are appended
			// only when LinkDS is non-empty.
			return $"{GetType().Name}({Name}) is {Type}:Cols[{Columns.Count}]/Keys[{Keys.Count}]"+(!string.IsNullOrEmpty(LinkDS) ? ("=>"+LinkDS) : "");
		}
	}
}
