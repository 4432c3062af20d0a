/*
 * Runs the ProductService client against a live PostgreSQL database. xUnit builds a new instance
 * for each test, so the constructor opens a connection, drops and recreates the products table and
 * builds the client, and Dispose closes the connection. RegisterNumber values therefore start at 1
 * in every test. The tests cover the built-in operations, duplicate-key errors, the
 * register-number query and hand-written endpoints built from ClientReader and ClientNonQuery.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Npgsql;
using Solribex.Data;
using Solribex.Example;
using Solribex.SOA.Transport.Database;
using Xunit;

namespace Solribex.Tests
{
    /// <summary>
    /// Runs against the PostgreSQL server that .ci/run starts; each test starts on a fresh table.
    /// </summary>
    public class DatabaseServiceTests : IDisposable
    {
        private readonly NpgsqlConnection _connection;
        private readonly ProductService _service;

        public DatabaseServiceTests()
        {
            _connection = ExampleDatabase.Open();
            ExampleDatabase.CreateTable(_connection);
            _service = BasicServiceNumberedBuilder.MakeClient<ProductService, Product, ProductKey>(_connection, SqlSyntax.PostgreSql);
        }

        public void Dispose()
        {
            _connection.Dispose();
        }

        /// <summary>
        /// Adds products that have only a code and the name "Name " followed by the code, asserting
        /// that each insert reports success.
        /// </summary>
        private async Task AddProducts(params string[] codes)
        {
            foreach (var code in codes)
            {
                Assert.True((await _service.Add(new Product { Code = code, Name = "Name " + code })).Data);
            }
        }

        [Fact]
        public async Task ServiceRunsEveryOperation()
        {
            Assert.True((await _service.Add(new Product { Code = "P1", Name = "Pencil", Price = 1.50m })).Data);
            Assert.True((await _service.Add(new Product { Code = "P2", Name = "Notebook" })).Data);

            // GetAll promises no order, so rows are sorted by code before the positional asserts.
            var all = (await _service.GetAll()).Data.OrderBy(p => p.Code).ToArray();
            Assert.Equal(new[] { "P1", "P2" }, all.Select(p => p.Code));
            Assert.Equal(new[] { 1, 2 }, all.Select(p => p.RegisterNumber));
            Assert.Equal(1.50m, all[0].Price);
            Assert.Null(all[1].Price);

            Assert.Equal("Notebook", (await _service.GetByKey(new ProductKey { Code = "P2" })).Data.Name);
            // A missing key yields null data rather than an error.
            Assert.Null((await _service.GetByKey(new ProductKey { Code = "P9" })).Data);

            Assert.True((await _service.Set(new Product { Code = "P2", Name = "Notebook A5", Price = 3.90m })).Data);
            var updated = (await _service.GetByKey(new ProductKey { Code = "P2" })).Data;
            Assert.Equal("Notebook A5", updated.Name);
            Assert.Equal(3.90m, updated.Price);
            // Set rewrites Name and Price but leaves the serial RegisterNumber at 2.
            Assert.Equal(2, updated.RegisterNumber);

            Assert.True((await _service.Remove(new ProductKey { Code = "P1" })).Data);
            // A second remove finds no row and reports false.
            Assert.False((await _service.Remove(new ProductKey { Code = "P1" })).Data);
            Assert.Equal(new[] { "P2" }, (await _service.GetAll()).Data.Select(p => p.Code));
        }

        [Fact]
        public async Task AddOfDuplicateKeyGivesDatabaseError()
        {
            await AddProducts("P1");

            var duplicate = await _service.Add(new Product { Code = "P1", Name = "Pen" });

            Assert.False(duplicate.Data);
            Assert.Equal("database_exception", duplicate.Error.Code);
            // The raw Npgsql exception travels as the inner error, and the existing row's name is
            // left unchanged.
            Assert.IsType<PostgresException>(duplicate.Error.InnerError);
            Assert.Equal("Name P1", (await _service.GetByKey(new ProductKey { Code = "P1" })).Data.Name);
        }

        [Fact]
        public async Task GetAllAfterRegisterNumberReturnsLaterRows()
        {
            await AddProducts("P1", "P2", "P3");

            Assert.Equal(new[] { "P2", "P3" }, (await _service.GetAllAfterRegisterNumber(1)).Data.Select(p => p.Code).OrderBy(c => c));
            // The comparison is strictly greater: after 1 gives rows 2 and 3, and after 3, the
            // last number, gives none.
            Assert.Empty((await _service.GetAllAfterRegisterNumber(3)).Data);
        }

        [Fact]
        public async Task OwnQueriesRunAsEndpoints()
        {
            await AddProducts("P1", "P2", "P3");
            // The SQL builder receives the request array and emits one placeholder per code, the
            // array encoder binds each code as a string, and the decoder maps each row to a
            // Product.
            var byCodes = new ClientReader<string[], Product>(_connection,
                codes => string.Format("SELECT Code, Name, Price, RegisterNumber FROM products WHERE Code IN ({0})",
                                       string.Join(", ", ParametersEncoder.FormatArrayParameters(codes.Length, SqlSyntax.PostgreSql))),
                ParametersEncoder.MakeArrayEncoder<string>(DbType.String),
                ReaderDecoder.MakeDecoder<Product>());

            Assert.Equal(new[] { "P1", "P3" }, (await byCodes.EndpointToArray()(new[] { "P3", "P1" })).Data.Select(p => p.Code).OrderBy(c => c));
            Assert.Equal("Name P2", (await byCodes.EndpointToFirst()(new[] { "P2" })).Data.Name);

            var rename = new ClientNonQuery<string>(_connection, "UPDATE products SET Name = :Name",
                                                    ParametersEncoder.MakeSingleParameterEncoder<string>("Name")).EndpointRows();
            Assert.Equal(3, (await rename("Item")).Data);

            using (var command = new NpgsqlCommand("SELECT Code FROM products", _connection))
            using (var reader = await command.ExecuteReaderAsync())
            {
                // The count decoder counts the rows the reader returns.
                Assert.Equal(3, await ReaderDecoder.MakeCountDecoder()(reader));
            }
        }
    }
}
