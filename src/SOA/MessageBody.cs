namespace Solribex.SOA
{
    /// <summary>
    /// A response envelope that holds either data or an error, plus paging fields. Every
    /// constructor sets PageCount and PageNumber to 1, meaning a single page. A
    /// default(MessageBody) leaves both at 0.
    /// </summary>
    public struct MessageBody<T>
    {
        public T Data { get; set; }
        public EventEntry Error { get; set; }
        public int PageCount { get; set; }
        public int PageNumber { get; set; }

        public MessageBody(T data)
            : this()
        {
            Data = data;
            Error = null;
            PageCount = 1;
            PageNumber = 1;
        }

        public MessageBody(EventEntry error)
            : this()
        {
            Data = default(T);
            Error = error;
            PageCount = 1;
            PageNumber = 1;
        }

        public MessageBody(string errorCode, string errorDescr)
            : this()
        {
            Data = default(T);
            Error = new EventEntry { Code = errorCode, Description = errorDescr };
            PageCount = 1;
            PageNumber = 1;
        }
    }
}
