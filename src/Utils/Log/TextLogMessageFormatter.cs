/*
 * Renders a message as one line of local timestamp, level, source and text separated by colons,
 * with the time given to ten-thousandths of a second.
 */
using System;

namespace CYTENIA.Advance.TDP.DT.Utils.Log
{
    public sealed class TextLogMessageFormatter : ILogMessageFormatter
    {
        private const string format = "{0}: {1}: {2}: {3}";

        public string Format(ILogMessage message)
        {
            return format.F(GetTimestamp(), message.Level, message.Source, message.Text);
        }

        private static string GetTimestamp()
        {
            return DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss.ffff");
        }
    }
}
