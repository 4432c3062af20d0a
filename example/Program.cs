/*
 * Demonstrates the product service end to end. It opens a connection, rebuilds the products table,
 * builds a PostgreSQL client for ProductService and prints the outcome of each call in turn. Each
 * result goes through Print, which shows either the error message or the returned data.
 */
using System;
using System.Threading.Tasks;
using Solribex.Data;
using Solribex.SOA;
using Solribex.SOA.Transport.Database;

namespace Solribex.Example
{
    /// <summary>
    /// Runs every operation of a products service built over one PostgreSQL table.
    /// </summary>
    public static class Program
    {
        public static async Task Main()
        {
            using (var connection = ExampleDatabase.Open())
            {
                ExampleDatabase.CreateTable(connection);
                var service = BasicServiceNumberedBuilder.MakeClient<ProductService, Product, ProductKey>(connection, SqlSyntax.PostgreSql);

                Print("Add P1", await service.Add(new Product { Code = "P1", Name = "Pencil", Price = 1.50m }));
                Print("Add P2", await service.Add(new Product { Code = "P2", Name = "Notebook", Price = 4.25m }));
                Print("Add P3", await service.Add(new Product { Code = "P3", Name = "Eraser" }));
                // P1 already exists, so this Add fails on the primary key and Print shows the
                // error instead of data.
                Print("Add P1 again", await service.Add(new Product { Code = "P1", Name = "Pen" }));
                Print("GetAll", await service.GetAll());
                Print("GetByKey P2", await service.GetByKey(new ProductKey { Code = "P2" }));
                Print("Set P2", await service.Set(new Product { Code = "P2", Name = "Notebook A5", Price = 3.90m }));
                // Only rows whose RegisterNumber is above 1 come back, so the first insert, P1, is
                // left out.
                Print("GetAllAfterRegisterNumber 1", await service.GetAllAfterRegisterNumber(1));
                Print("Remove P3", await service.Remove(new ProductKey { Code = "P3" }));
                Print("GetAll", await service.GetAll());
            }
        }

        private static void Print<T>(string operation, MessageBody<T> result)
        {
            if (result.Error != null)
            {
                Console.WriteLine("{0}: {1}", operation, result.Error.Message);
                return;
            }

            var rows = result.Data as Product[];
            // Arrays of products print through StringJoin as "{ a, b }"; other data, such as a
            // bool or a single Product, prints itself. The object cast gives the two branches a
            // common type.
            Console.WriteLine("{0}: {1}", operation, rows == null ? (object)result.Data : rows.StringJoin());
        }
    }
}
