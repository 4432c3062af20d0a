/*
 * Maps event levels to short lowercase names and back through one static dictionary.
 */
using System.Collections.Generic;

namespace Solribex.SOA
{
    public static class EventLevelConverter
    {
        static readonly Dictionary<EventLevel, string> levelTextMap = new Dictionary<EventLevel, string>
        {
            {EventLevel.Trace, "trace"},
            {EventLevel.Debug, "debug"},
            {EventLevel.Information, "info"},
            {EventLevel.Warning, "warn"},
            {EventLevel.Error, "error"},
            {EventLevel.Fatal, "fatal"}
        };

        /// <summary>
        /// A level outside the six mapped ones falls back to its integer value as text, and that
        /// text does not parse back.
        /// </summary>
        public static string GetText(this EventLevel level)
        {
            string result;
            if (!levelTextMap.TryGetValue(level, out result))
                return ((int)level).ToString();

            return result;
        }

        /// <summary>
        /// Only the six mapped names parse. The dictionary's value lookup is exact and
        /// case-sensitive, so "Info" throws InvalidOperationException.
        /// </summary>
        public static EventLevel ParseText(string levelText)
        {
            if (levelTextMap.ContainsValue(levelText))
                return levelTextMap.FindKeyByValue(levelText);

            throw new System.InvalidOperationException(string.Format("The text '{0}' could not be parsed to {1} type", levelText, "EventLevel"));
        }
    }
}
