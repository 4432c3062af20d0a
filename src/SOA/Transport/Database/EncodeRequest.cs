/*
 * Delegate that encodes a request into the given database command.
 */
using System.Data;

namespace Solribex.SOA.Transport.Database
{
    public delegate void EncodeRequest<Request>(Request req, IDbCommand cmd);
}
