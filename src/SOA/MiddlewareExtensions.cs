namespace Solribex.SOA
{
    /// <summary>
    /// Combines several middlewares into one, without changing any of them.
    /// </summary>
    public static class MiddlewareExtensions
    {
        public static Middleware<TRequest, TResponse> Chain<TRequest, TResponse>(this Middleware<TRequest, TResponse> outer,
                                                                        params Middleware<TRequest, TResponse>[] others)
        {
            return (next) =>
            {
                // Wraps from the last element inward, so Chain(a, b, c) applied to next yields
                // a(b(c(next))). With no others, it is just outer(next).
                for (int i = others.Length - 1; i >= 0; i--)
                {
                    next = others[i](next);
                }
                return outer(next);
            };
        }
    }
}
