/*
 * Adds an event entry built from level, code, description, exception, service name and stack
 * labels, and returns the entry.
 */
using System;

namespace Solribex.SOA.Log
{
    public interface Tracer
    {
        EventEntry AddEntry(EventLevel level, string code, string desc, Exception error, string svcName, params string[] stack);
    }
}
