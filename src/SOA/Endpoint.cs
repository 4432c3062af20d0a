/*
 * An endpoint is an asynchronous function from a request to a response MessageBody.
 */
using System.Threading.Tasks;

namespace Solribex.SOA
{
    public delegate Task<MessageBody<TResponse>> Endpoint<TRequest, TResponse>(TRequest req);
}
