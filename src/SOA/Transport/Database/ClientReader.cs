using System;
using System.Data.Common;
using System.Threading.Tasks;

namespace Solribex.SOA.Transport.Database
{
    /// <summary>
    /// Runs a SQL query for each request, decodes the rows into response objects and wraps them in
    /// a message, either as a full array or as the first record only.
    /// </summary>
    public class ClientReader<TRequest, TResponse>
    {
        readonly DbConnection _dbConnection;
        readonly Func<TRequest, string> _getQuery;
        readonly EncodeRequest<TRequest> _encoder;
        readonly DecodeResponse<TResponse> _decoder;

        /// <summary>
        /// The lambda returns the same SQL text for every request.
        /// </summary>
        public ClientReader(DbConnection dbConnection, string query, EncodeRequest<TRequest> encoder, DecodeResponse<TResponse> decoder)
            :  this(dbConnection, (req) => query, encoder, decoder)
        {
        }

        /// <summary>
        /// Lets the SQL text depend on the request.
        /// </summary>
        public ClientReader(DbConnection dbConnection, Func<TRequest, string> getQuery, EncodeRequest<TRequest> encoder, DecodeResponse<TResponse> decoder)
        {
            _dbConnection = dbConnection;
            _getQuery = getQuery;
            _encoder = encoder;
            _decoder = decoder;
        }

        /// <summary>
        /// Unlike ClientNonQuery, nothing is caught here, so command, reader or decoder exceptions
        /// fault the returned task. The command and reader are disposed on each call, and the
        /// connection is left as it is.
        /// </summary>
        Endpoint<TRequest, TQueryResponse> ExecuteQuery<TQueryResponse>(int maxRows, Func<TResponse[], MessageBody<TQueryResponse>> msgCreator)
        {
            return async (TRequest req) =>
            {
                using (DbCommand cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = _getQuery(req);
                    _encoder(req, cmd);
                    using (var dataReader = await cmd.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        // maxRows caps how many rows the decoder reads. The reader is disposed
                        // afterwards even if rows remain.
                        var records = await _decoder(dataReader, maxRows).ConfigureAwait(false);
                        return msgCreator(records);
                    }
                }
            };
        }

        public Endpoint<TRequest, TResponse[]> EndpointToArray()
        {
            // int.MaxValue lets the decoder read every row.
            return ExecuteQuery(int.MaxValue, (response) => new MessageBody<TResponse[]>(response));
        }

        public Endpoint<TRequest, TResponse> EndpointToFirst()
        {
            // An empty or null result gives default TResponse with no error. A missing row
            // therefore looks the same as a row equal to the default.
            return ExecuteQuery(1, response => (response == null || response.Length < 1) 
                                                    ? new MessageBody<TResponse>(default(TResponse)) 
                                                    : new MessageBody<TResponse>(response[0]));
        }
    }
}
