using System.Threading.Tasks;

namespace Solribex.SOA
{
    public static class Nop
    {
        /// <summary>
        /// Builds an endpoint that ignores its request and completes at once with default data and
        /// no error.
        /// </summary>
        public static Endpoint<TRequest, TResponse> Endpoint<TRequest, TResponse>()
        {
            var result = new MessageBody<TResponse> (default(TResponse));
            return (req) => Task.FromResult(result);
        }
    }
}
