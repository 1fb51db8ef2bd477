/*
 * Holds one table key as plain .NET data: its name, type, related table, update and delete rules,
 * and columns. One constructor takes the values directly and defaults both rules to adRINone. The
 * other copies them out of an ADOX Key and wraps each of its columns in an ADOColumn, which is how
 * GetTables returns key metadata as ordinary lists.
 */
using ADOX;
using System.Collections.Generic;
using System.Linq;

namespace GalviDex.Base.Data.ADO
{
    public class ADOKey
    {
        public string Name { get; set; }

        public string RelatedTable { get; set; }

        public KeyTypeEnum Type { get; set; }

        public List<ADOColumn> Columns { get; set; }

        public RuleEnum UpdateRule { get; set; }

        public RuleEnum DeleteRule { get; set; }

        public ADOKey(string name, string relatedTable, KeyTypeEnum type, List<ADOColumn> columns, RuleEnum updateRule = RuleEnum.adRINone, RuleEnum deleteRule = RuleEnum.adRINone)
        {
            Name = name;
            RelatedTable = relatedTable;
            Type = type;
            Columns = columns;
            UpdateRule = updateRule;
            DeleteRule = deleteRule;            
        }

        public ADOKey(Key key)
        {
            Name = key.Name;
            RelatedTable = key.RelatedTable;
            Type = key.Type;
            UpdateRule = key.UpdateRule;
            DeleteRule = key.DeleteRule;
            Columns = new List<ADOColumn>(key.Columns.Count);
            foreach (Column c in key.Columns)
                Columns.Add(new ADOColumn(c));
        }

        public override string ToString()
        {
            // GetType().Name gives the runtime class name and Cols[n] is the column count, so
            // Columns must not be null when this is called.
            return string.Format("{0}({1}) is {2}: RelatedTable='{3}', Cols[{4}]", 
                GetType().Name, Name, Type, RelatedTable, Columns.Count);
        }
    }
}
