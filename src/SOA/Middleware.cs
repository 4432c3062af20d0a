/*
 * Wraps the next endpoint in a new one, so middlewares can be chained.
 */
namespace Solribex.SOA
{
    public delegate Endpoint<TRequest, TResponse> Middleware<TRequest, TResponse>(Endpoint<TRequest, TResponse> next);
}
