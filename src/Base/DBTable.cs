using System;

namespace GalviDex.Base
{
    /// <inheritdoc />
    /// <summary>
    /// Attribute to reference class or any other DBMeta key elements
    /// from classes that inherit from WTDataBound.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class DBTable : Attribute
    {
        public string TableName;
        public string KeyName;

        /// <summary>
        /// The key name defaults to "ID". Inherited = true lets subclasses take the parent's table
        /// unless they declare their own.
        /// </summary>
        public DBTable(string tableName="", string keyName="ID")
        {
            this.TableName = tableName;
            this.KeyName = keyName;
        }
    }


    /// <inheritdoc />
    /// <summary>
    /// Attribute to reference child tables (links)
    /// from classes that inherit from WTDataBound.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class ChildRelation : Attribute
    {
        public string TableName;
        public string ForeignKeyName;
        public bool DeleteChild;

        /// <summary>
        /// Children are not deleted unless asked. AllowMultiple = true allows one attribute per
        /// child table.
        /// </summary>
        public ChildRelation(string tableName, string foreignKeyName, bool deleteChild=false)
        {
            this.TableName = tableName;
            this.ForeignKeyName = foreignKeyName;
            this.DeleteChild = deleteChild;
        }
    }
}
