/*
 * Covers the data layer without a server: SQL fragment building for each parameter syntax, reading
 * table and column metadata from attributes, the DDL registry, and ADO.NET helpers that map types,
 * build parameters and read a record into a Product. The example's Product model is the sample
 * throughout. The DDL test registers under its own test type, so it does not replace the Product
 * entry.
 */
using System;
using System.Data;
using System.Linq;
using Npgsql;
using Solribex.Data;
using Solribex.Example;
using Xunit;

// DDLRepository has no locking, so registrations here must not run beside the example's.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Solribex.Tests
{
    public class DataTests
    {
        [Theory]
        [InlineData(SqlSyntax.SqlServer, "@{0}")]
        [InlineData(SqlSyntax.Odbc, "?")]
        [InlineData(SqlSyntax.MySql, "?{0}")]
        [InlineData(SqlSyntax.PostgreSql, ":{0}")]
        public void SqlQueryFactoryBuildsFragmentsForEachSyntax(SqlSyntax syntax, string parameter)
        {
            // Builds the expected placeholder for a column; with ODBC's "?" the name is ignored,
            // since the format has no slot for it.
            Func<string, string> p = name => string.Format(parameter, name);
            // Leaves out RegisterNumber, the serial column that the database fills on insert.
            Func<string, bool> noNumber = name => name != "RegisterNumber";

            using (var factory = new SqlQueryFactory(syntax))
            {
                Assert.Equal("Code, Name, Price, RegisterNumber", factory.MakeColumnList<Product>());
                Assert.Equal("Code, Name, Price", factory.MakeColumnList<Product>(noNumber));
                Assert.Equal(string.Format("Code = {0}, Name = {1}, Price = {2}", p("Code"), p("Name"), p("Price")),
                             factory.MakeUpdateColumnList<Product>(noNumber));
                Assert.Equal(string.Join(", ", p("Code"), p("Name"), p("Price"), p("RegisterNumber")),
                             factory.MakeColumnsPlaceholders<Product>());
                // Filter columns are joined with AND in declaration order; selecting none throws
                // instead of yielding an empty condition.
                Assert.Equal(string.Format("Code = {0} AND RegisterNumber = {1}", p("Code"), p("RegisterNumber")),
                             factory.MakeFilterFromColumns<Product>(name => name == "Code" || name == "RegisterNumber"));
                Assert.Throws<ArgumentOutOfRangeException>(() => factory.MakeFilterFromColumns<Product>(name => false));
            }
        }

        [Fact]
        public void SchemaExplorerReadsTableAndColumnsOfBaseClasses()
        {
            // Code is declared on ProductKey, so its presence proves base-class properties are
            // read; keys are sorted because column order is not asserted.
            var columns = SchemaExplorer.QueryColumnsInfo(typeof(Product)).ToDictionary(c => c.Name);

            Assert.Equal("products", SchemaExplorer.QueryTableName(typeof(Product)));
            // Only Product carries the Table attribute, so the key class has no table name.
            Assert.Null(SchemaExplorer.QueryTableName(typeof(ProductKey)));
            Assert.Equal(new[] { "Code", "Name", "Price", "RegisterNumber" }, columns.Keys.OrderBy(k => k));
            Assert.True(columns["Code"].PrimaryKey);
            Assert.Equal(typeof(string), columns["Code"].Type);
            Assert.False(columns["Price"].PrimaryKey);
            Assert.Equal(DbType.Decimal, columns["Price"].DbType);
        }

        [Fact]
        public void DDLRepositoryRegistersAndOverrides()
        {
            DDLRepository.RegisterTable(typeof(DataTests), "CREATE 1", "DROP 1", null, null);
            // Registering the same type again replaces all four statements, and an unregistered
            // type yields null rather than throwing.
            DDLRepository.RegisterTable(typeof(DataTests), "CREATE 2", "DROP 2", "ALTER 2", "RENAME 2");

            var statements = DDLRepository.GetTableStatements(typeof(DataTests));
            Assert.Equal(new[] { "CREATE 2", "DROP 2", "ALTER 2", "RENAME 2" },
                         new[] { statements.Create, statements.Drop, statements.Alter, statements.Rename });
            Assert.Null(DDLRepository.GetTableStatements(typeof(CoreTests)));
        }

        [Fact]
        public void AdoNetHelpers()
        {
            DbType dbType;
            Assert.Equal(DbType.Int32, typeof(int?).GetDbType());
            // char has no mapping: GetDbType falls back to Binary while TryGetDbType reports
            // false.
            Assert.Equal(DbType.Binary, typeof(char).GetDbType());
            Assert.False(typeof(char).TryGetDbType(out dbType));

            var parameter = new NpgsqlCommand().CreateParameter("Name", null, DbType.String);
            // A null value is stored as DBNull.Value, which ADO.NET sends as SQL NULL.
            Assert.Equal(DBNull.Value, parameter.Value);
            Assert.Equal(DbType.String, parameter.DbType);

            // Columns are added in reverse of FieldNames, so MapColumnsIndexes must return { 3, 2,
            // 1, 0 }: Code is at ordinal 3 and RegisterNumber at 0.
            var table = new DataTable();
            table.Columns.Add("RegisterNumber", typeof(int));
            table.Columns.Add("Price", typeof(decimal));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Code", typeof(string));
            table.Rows.Add(5, DBNull.Value, DBNull.Value, "P1");
            using (var reader = table.CreateDataReader())
            {
                reader.Read();
                var product = new Product();
                var indexes = product.MapColumnsIndexes(reader);
                product.ReadDataRecord(reader, indexes);

                Assert.Equal(new[] { 3, 2, 1, 0 }, indexes);
                Assert.Equal(5, reader.GetNullableInt32(0));
                Assert.Null(reader.GetNullableDecimal(1));
                Assert.Null(reader.GetNullableValue(2));
                Assert.Equal("P1", product.Code);
                Assert.Null(product.Name);
                Assert.Null(product.Price);
                Assert.Equal(5, product.RegisterNumber);
            }
        }
    }
}
