/*
 * Reads mapping metadata from entity types by reflection. QueryColumnsInfo turns each property
 * that carries ColumnAttribute into a ColumnInfo, and QueryTableName returns the TableAttribute
 * name or null.
 */
using System.Reflection;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Solribex.Data
{
    public static class SchemaExplorer
    {
        /// <summary>
        /// A struct, so each ColumnInfo taken from the sequence is a copy.
        /// </summary>
        public struct ColumnInfo
        {
            public string Name { get; set; }
            public System.Type Type { get; set; }
            public DbType DbType { get; set; }
            public bool PrimaryKey { get; set; }
            public bool ForeignKey { get; set; }
        }

        public static System.Collections.Generic.IEnumerable<ColumnInfo> QueryColumnsInfo(System.Type entityType)
        {
            // Properties without ColumnAttribute are dropped; the LINQ chain is lazy, so
            // reflection runs again each time the result is enumerated.
            return entityType.GetTypeInfo().GetAllProperties()
                .Select(propInfo => new { propInfo, columnAttr = propInfo.GetCustomAttribute<ColumnAttribute>(true)})
                .Where(i => i.columnAttr != null)
                .Select(i => new ColumnInfo()
                {
                    Name = i.columnAttr.Name,
                    Type = i.propInfo.PropertyType,
                    DbType = i.columnAttr.DbType,
                    PrimaryKey = i.columnAttr.PrimaryKey,
                    ForeignKey = i.columnAttr.ForeignKey
                });
        }

        public static string QueryTableName(System.Type entityType)
        {
            // TableAttribute is Inherited and inherit is true, so a subclass without its own
            // attribute gets its base class's table name.
            TableAttribute tabAttr = entityType.GetTypeInfo().GetCustomAttribute<TableAttribute>(true);
            return tabAttr == null ? null : tabAttr.Name;
        }
    }
}
