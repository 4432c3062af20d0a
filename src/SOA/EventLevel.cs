/*
 * Event severities spaced by 100, where higher values mean more severe events.
 */
namespace Solribex.SOA
{
    public enum EventLevel
    {
        Trace = 100,
        Debug = 200,
        Information = 300,
        Warning = 400,
        Error = 500,
        Fatal = 600
    }
}
