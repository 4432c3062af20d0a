/*
 * Contract for picking one endpoint per call, returned with any error in a DataErrorTuple.
 */
using Solribex.SOA;

namespace Solribex.SOA.Discovery.LoadBalance
{
    public interface Balancer<Request, Response>
    {
        DataErrorTuple<Endpoint<Request, Response>> Endpoint();
    }
}
