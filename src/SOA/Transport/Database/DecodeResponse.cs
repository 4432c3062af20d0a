/*
 * Asynchronous decoders for a data reader: one yields a count, the other a response array given an
 * int max.
 */
using System.Data.Common;
using System.Threading.Tasks;

namespace Solribex.SOA.Transport.Database
{
    public delegate Task<int> DecodeCountResponse(DbDataReader reader);

    public delegate Task<Response[]> DecodeResponse<Response>(DbDataReader reader, int max);
}
