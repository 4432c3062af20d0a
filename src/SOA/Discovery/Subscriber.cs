/*
 * Source of the current endpoint list, or an error, for balancers to pick from.
 */
namespace Solribex.SOA.Discovery
{
    public interface Subscriber<TRequest, TResponse>
    {
        DataErrorTuple<Endpoint<TRequest, TResponse>[]> Endpoints();
    }
}
