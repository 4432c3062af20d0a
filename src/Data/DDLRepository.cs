/*
 * Keeps a process-wide registry from an entity type to its create, drop, alter and rename DDL
 * strings. RegisterTable adds a type or overwrites the four strings of an existing entry.
 * GetTableStatements returns the entry, or null for an unregistered type.
 */
using System;
using System.Collections.Generic;

namespace Solribex.Data
{
    public static class DDLRepository
    {
        public class TableStatements
        {
            public String Create { get; set; }
            public String Drop { get; set; }
            public String Alter { get; set; }
            public String Rename { get; set; }
        }

        private static Dictionary<Type, TableStatements> _tableInfos = new Dictionary<Type, TableStatements>();

        public static void RegisterTable(Type t, string create, string drop, string alter, string rename)
        {
            // if it the table type is repeated, override its values
            if (_tableInfos.ContainsKey(t))
            {
                // The existing object is changed in place, so a TableStatements already returned
                // by GetTableStatements shows the new strings.
                TableStatements ti = _tableInfos[t];

                ti.Create = create;
                ti.Drop = drop;
                ti.Alter = alter;
                ti.Rename = rename;
            }
            else
            {
                _tableInfos.Add(t, new TableStatements()
                {
                    Create = create,
                    Drop = drop,
                    Alter = alter,
                    Rename = rename
                });
            }
        }

        public static TableStatements GetTableStatements(Type t)
        {
            TableStatements ti;
            // TryGetValue leaves ti null when the type is absent.
            _tableInfos.TryGetValue(t, out ti);
            return ti;
        }
    }
}
