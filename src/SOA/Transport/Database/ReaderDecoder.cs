using System;
using System.Data.Common;
using System.Threading.Tasks;
using Solribex.Data;

namespace Solribex.SOA.Transport.Database
{
    /// <summary>
    /// Decoders that drain a data reader, either into DbReadable objects up to a row limit or into
    /// a plain row count.
    /// </summary>
    public static class ReaderDecoder
    {
        private static async Task<TResponse[]> ReadAndFillAll<TResponse>(DbDataReader reader, int max)
            where TResponse : DbReadable, new()
        {
            var records = new System.Collections.Generic.List<TResponse>();
            int[] indexes = null;
            int rowsRead = 0;

            while (await reader.ReadAsync())
            {
                var data = new TResponse();
                if (indexes == null)
                {
                    // Column indexes are mapped once, on the first row, and reused for every later
                    // row.
                    indexes = data.MapColumnsIndexes(reader);
                }

                data.ReadDataRecord(reader, indexes);

                records.Add(data);

                rowsRead++;
                // Stops after max rows, so max 1 reads only the first row. A max of 0 or less is
                // never matched, so every row is read.
                if (rowsRead == max)
                    break;
            }

            return records.ToArray();
        }

        private static async Task<int> ReadAndCountAll(DbDataReader reader)
        {
            var counter = 0;

            while (await reader.ReadAsync()) counter++;

            return counter;
        }

        public static DecodeResponse<TResponse> MakeDecoder<TResponse>()
            where TResponse : DbReadable, new()
        {
            // The method group becomes the delegate. When no rows are read, it returns an empty
            // array, not null.
            return ReadAndFillAll<TResponse>;
        }

        public static DecodeCountResponse MakeCountDecoder()
        {
            // Counts rows without decoding any columns.
            return ReadAndCountAll;
        }
    }
}
