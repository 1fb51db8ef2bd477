using System;
using System.Collections.Generic;
using System.Linq;
using ADOX;

namespace GalviDex.Base.Data.ADO
{
	/// <summary>
	/// Represents a column in ADO database table
	/// </summary>
	public class ADOColumn
	{
		/// <summary>
		/// Name of this column
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Data type of this column
		/// </summary>
		public string Type { get; set; }

		/// <summary>
		/// Represents related column to this one
		/// </summary>
		public string RelatedColumn { get; set; }

		/// <summary>
		/// Collection of properties
		/// </summary>
		public List<ADOColumnProperty> Properties { get; set; }

		/// <summary>
		/// Properties are kept by reference. If they are null, IsAutoincrementColumn and Seed
		/// throw, while ToString reports 0 properties.
		/// </summary>
		public ADOColumn(string name, string type, string relatedColumn, List<ADOColumnProperty> properties)
		{
			Name = name;
			Type = type;
			RelatedColumn = relatedColumn;
			Properties = properties;
		}

        /// <summary>
        /// Constructs ADO Column item
        /// </summary>
        /// <param name="col">see <see cref="Column"/></param>
        /// <param name="retrieveColumnProperties">True, column properties should be added to this item</param>
        /// <param name="retrieveColumnType">True, column's type should be retrieved from db</param>
        public ADOColumn(Column col, bool retrieveColumnProperties = true, bool retrieveColumnType=true)
        {
			// Property names, type names and values are read once into a list. When retrieval is
			// disabled the list stays empty, so autoincrement checks return false.
			if (retrieveColumnProperties)
			{
				Properties = new List<ADOColumnProperty>(col.Properties.Count);
				foreach (ADOX.Property prop in col.Properties)
				{
					Properties.Add(new ADOColumnProperty(prop.Name, prop.Type.ToString(), prop.Value));
				}
			}
			else
			{
				Properties = new List<ADOColumnProperty>(0);
			}
			Name = col.Name;
			// Type stays null when retrieval is disabled.
			if(retrieveColumnType) Type = col.Type.ToString();
			// Any exception while reading RelatedColumn is swallowed, which leaves it null.
			try
			{
				RelatedColumn = col.RelatedColumn;
			}
			catch (Exception){}
		}

		/// <summary>
		/// Returns true if a flag that col. is asutoincrement is found
		/// </summary>
		public bool IsAutoincrementColumn => Properties.Exists(prop => prop.Name == "Autoincrement" && (bool) prop.Value);

        /// <summary>
        /// Returns seed value of auto-increment of this column
        /// </summary>
        public int Seed => (int)Properties.First(prop => prop.Name == "Seed").Value;

        public override string ToString()
        {
			return $"{GetType().Name}({Name}) is {Type}:Props[{(Properties == null ? 0 : Properties.Count)}]";
        }
    }

	/// <summary>
	/// Represents a property of a column of a table of a database
	/// </summary>
	public class ADOColumnProperty
	{
		/// <summary>
		/// Name of this property
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Type of this property
		/// </summary>
		public string Type { get; set; }

		/// <summary>
		/// Value of this property
		/// </summary>
		public object Value { get; set; }

		public ADOColumnProperty(string name, string type, object value)
		{
			Name = name;
			Type = type;
			Value = value;
		}

		public override string ToString()
		{
			// E.g. name "Seed", type "T" and value 1 give "(T Seed)=1".
			return $"({Type} {Name})={Value}";
		}
	}
}
