namespace Solribex.SOA
{
    /// <summary>
    /// The request of an endpoint that takes no input, such as GetAll.
    /// </summary>
    public struct Void
    {
        public static readonly Void Default = new Void();
    }
}
