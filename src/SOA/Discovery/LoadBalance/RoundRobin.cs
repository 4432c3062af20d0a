using System.Linq;
using System.Threading;

using Solribex.SOA.Log;

namespace Solribex.SOA.Discovery.LoadBalance
{
    /// <summary>
    /// Hands out the subscriber's endpoints in turn, one per call, starting from the first. A
    /// shared counter keeps the rotation going across threads.
    /// </summary>
    public class RoundRobin<Request, Response> : Balancer<Request, Response>
    {
        private readonly Subscriber<Request, Response> _subscriber;
        private int _counter;

        //
        // CONSTRUCTORS
        // ------------------------------------------------------------
        public RoundRobin(Subscriber<Request, Response> subscriber)
        {
            _subscriber = subscriber;
            _counter = 0;
        }

        //
        // PUBLIC
        // ------------------------------------------------------------
        public DataErrorTuple<Endpoint<Request, Response>> Endpoint()
        {
            // get all endpoints from the subscriber
            var endps = _subscriber.Endpoints();

            // trasform the possible error into a DataErrorTuple
            if (endps.Error != null)
            {
                return new DataErrorTuple<Endpoint<Request, Response>>(
                    new EventEntry(EventLevel.Error, "subscriber_error", "The subscriber returned an error when getting endpoints", endps.Error, "RoundRobin", "Endpoint", "Subscriber.Endpoints")
                );
            }

            // An empty list is reported as a warning rather than an error, so callers can tell
            // "nothing registered" apart from a subscriber failure.
            if (endps.Data.Length == 0)
            {
                return new DataErrorTuple<Endpoint<Request, Response>>(
                    new EventEntry(EventLevel.Warning, "no_endpoint", "No endpoints available", null, "RoundRobin", "Endpoint", "Subscriber.Endpoints")
                );
            }

            // balance with round robin
            var index = (int)((uint)(Interlocked.Increment(ref _counter) - 1) % (uint)endps.Data.Length);
            // The counter is taken as unsigned, so the index stays in range when it wraps past
            // int.MaxValue. With 3 endpoints, calls 1, 2, 3 and 4 get indexes 0, 1, 2 and 0.
            return new DataErrorTuple<Endpoint<Request, Response>>(endps.Data[index]);
        }
    }
}
