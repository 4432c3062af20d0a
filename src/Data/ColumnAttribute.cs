/*
 * Marks a property as a database column with a name and DbType, and
 * SchemaExplorer.QueryColumnsInfo copies these and the key flags into a ColumnInfo.
 */
using System;

namespace Solribex.Data
{
    /// <summary>
    /// At most one per property, and PrimaryKey and ForeignKey stay false unless set as named
    /// arguments.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public sealed class ColumnAttribute : Attribute
    {
        private readonly string name;
        private readonly System.Data.DbType dbType;

        public ColumnAttribute(string name, System.Data.DbType dbType)
        {
            this.name = name;
            this.dbType = dbType;
        }

        public string Name { get { return name; } }

        public System.Data.DbType DbType { get { return dbType; } }

        public bool PrimaryKey { get; set; }

        public bool ForeignKey { get; set; }
    }
}
