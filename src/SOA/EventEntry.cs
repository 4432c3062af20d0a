/*
 * An error record that is also an Exception, carrying a code, level, service name, stack labels,
 * description and wrapped exception.
 */
using System;
using System.Text;

namespace Solribex.SOA
{
    public sealed class EventEntry : Exception
    {
        public string Code { get; set; }
        public EventLevel Level { get; set; }
        public string Service { get; set; }
        public string[] Stack { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// This is separate from the base InnerException, which neither constructor sets.
        /// </summary>
        public Exception InnerError { get; set; }

        public EventEntry() { }

        public EventEntry(EventLevel level, string code, string desc, Exception error, string svcName, params string[] stack)
        {
            Level = level;
            Code = code;
            Description = desc;
            InnerError = error;
            Service = svcName;
            Stack = stack;
        }

        /// <summary>
        /// The text is built from Code and Description only. For example, Code "database_exception"
        /// with Description "Error querying from database" gives "database_exception: Error
        /// querying from database". An empty Code drops the prefix.
        /// </summary>
        public override string Message
        {
            get
            {
                var builder = new StringBuilder();

                if (!string.IsNullOrEmpty(Code))
                {
                    builder.Append(Code);
                    builder.Append(": ");
                }

                builder.Append(Description);

                return builder.ToString();
            }
        }

        public override string ToString()
        {
            return Message;
        }
    }
}
