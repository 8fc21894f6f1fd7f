/*
 * One log entry as formatters and targets see it: level, message, source, stack trace.
 */
using System.Diagnostics;

namespace CYTENIA.Advance.TDP.DT.Utils.Log
{
    public interface ILogMessage
    {
        LogLevel Level { get; }

        object Text { get; }

        string Source { get; set; }

        StackTrace StackTrace { get; }
    }
}
