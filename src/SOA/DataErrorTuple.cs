/*
 * Pairs a result with an optional error. The data constructor leaves Error null. The error
 * constructors set Error and leave Data at its default, so a non-null Error marks a failure.
 */
namespace Solribex.SOA
{
    public struct DataErrorTuple<T>
    {
        public T Data { get; set; }
        public EventEntry Error { get; set; }

        public DataErrorTuple(T data)
            : this()
        {
            Data = data;
            Error = null;
        }

        public DataErrorTuple(EventEntry error)
            : this()
        {
            Data = default(T);
            Error = error;
        }

        public DataErrorTuple(string errorCode, string errorDesc)
            : this()
        {
            Data = default(T);
            Error = new EventEntry { Code = errorCode, Description = errorDesc };
        }
    }
}
