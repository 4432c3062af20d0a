/*
 * Supplies the example's PostgreSQL connection and its products table. The static constructor
 * registers the table's create and drop statements with DDLRepository. Open returns an opened
 * connection, and CreateTable reads those statements back to rebuild the table on it.
 */
using System;
using Npgsql;
using Solribex.Data;

namespace Solribex.Example
{
    /// <summary>
    /// The connection setting and the products table of the example.
    /// </summary>
    public static class ExampleDatabase
    {
        public const string ConnectionVariable = "SOLRIBEX_CONNECTION";
        public const string DefaultConnection = "Host=/var/run/postgresql;Database=postgres";

        /// <summary>
        /// Runs before Open or CreateTable first executes, so CreateTable finds the Product
        /// registration; reading the const fields alone does not trigger it.
        /// </summary>
        static ExampleDatabase()
        {
            DDLRepository.RegisterTable(typeof(Product),
                "CREATE TABLE products (Code varchar(20) PRIMARY KEY, Name varchar(100), Price numeric(10, 2), RegisterNumber serial)",
                "DROP TABLE IF EXISTS products", null, null);
        }

        public static NpgsqlConnection Open()
        {
            // An unset variable falls back to the default; the caller owns the opened connection
            // and must dispose it.
            var connection = new NpgsqlConnection(Environment.GetEnvironmentVariable(ConnectionVariable) ?? DefaultConnection);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Drops an old products table and creates it anew.
        /// </summary>
        public static void CreateTable(NpgsqlConnection connection)
        {
            var statements = DDLRepository.GetTableStatements(typeof(Product));
            // Drop comes first and uses IF EXISTS, so a run with no table still works and every
            // run ends with an empty table.
            foreach (var sql in new[] { statements.Drop, statements.Create })
            {
                using (var command = new NpgsqlCommand(sql, connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
