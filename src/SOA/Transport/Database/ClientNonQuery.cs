using System;
using System.Data.Common;
using System.Threading.Tasks;

namespace Solribex.SOA.Transport.Database
{
    /// <summary>
    /// Runs a fixed non-query SQL statement on a connection supplied by the caller and turns the
    /// affected-row count into a response message.
    /// </summary>
    public class ClientNonQuery<TRequest>
    {
        readonly DbConnection _dbConnection;
        readonly string _query;
        readonly EncodeRequest<TRequest> _encoder;

        public ClientNonQuery(DbConnection dbConnection, string query, EncodeRequest<TRequest> encoder)
        {
            _dbConnection = dbConnection;
            _query = query;
            _encoder = encoder;
        }

        /// <summary>
        /// Each call creates and disposes its own command. The connection is neither opened nor
        /// closed here.
        /// </summary>
        Endpoint<TRequest, TResponse> ExecuteQuery<TResponse>(Func<int, MessageBody<TResponse>> msgCreator)
        {
            return async (TRequest req) =>
            {
                using (DbCommand cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = _query;
                    // Encoding happens outside the try block, so an encoder exception faults the
                    // task instead of becoming an error message.
                    _encoder(req, cmd);
                    try
                    {
                        var count = await cmd.ExecuteNonQueryAsync().ConfigureAwait(false);
                        return msgCreator(count);
                    }

                    catch (Exception ex)
                    {
                        // Execution failures are returned, not thrown: the body has level Error
                        // and keeps the original exception as InnerError.
                        var evt = new EventEntry(EventLevel.Error, "database_exception", "Error querying from database", ex, "ClientNonQuery", "ExecuteQuery");
                        return new MessageBody<TResponse>(evt);
                    }
                }
            };
        }

        public Endpoint<TRequest, int> EndpointRows()
        {
            return ExecuteQuery((rows) => new MessageBody<int>(rows));
        }

        public Endpoint<TRequest, bool> EndpointOneRow()
        {
            // True only when exactly one row is affected. Zero or several rows give false, still
            // with no error.
            return ExecuteQuery((rows) => new MessageBody<bool>(rows == 1));
        }
    }
}
