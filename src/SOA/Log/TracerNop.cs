using System;

namespace Solribex.SOA.Log
{
    /// <summary>
    /// A tracer that records nothing and returns null instead of an EventEntry on every call.
    /// </summary>
    public struct TracerNop : Tracer
    {
        public EventEntry AddEntry(EventLevel level, string code, string desc, Exception error, string svcName, params string[] stack)
        {
            return null;
        }
    }
}
