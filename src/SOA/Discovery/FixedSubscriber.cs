/*
 * A subscriber that returns the endpoint array it was given at construction on every call, always
 * as a success with no error. The array is held by reference.
 */
namespace Solribex.SOA.Discovery
{
    public sealed class FixedSubscriber<TRequest, TResponse> : Subscriber<TRequest, TResponse>
    {
        readonly Endpoint<TRequest, TResponse>[] _endpoints;

        public FixedSubscriber(params Endpoint<TRequest, TResponse>[] endpoints)
        {
            _endpoints = endpoints;
        }

        public DataErrorTuple<Endpoint<TRequest, TResponse>[]> Endpoints()
        {
            return new DataErrorTuple<Endpoint<TRequest, TResponse>[]>(_endpoints);
        }
    }
}
