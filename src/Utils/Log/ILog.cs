/*
 * Logger contract: register targets, write messages with a level and source, and set stack-trace
 * capture options.
 */
using System;

namespace CYTENIA.Advance.TDP.DT.Utils.Log
{
    public interface ILog
    {
        bool UseStackTrace {get; set; }

        bool CaptureSourceDetails { get; set; }

        void AddTarget(ILogTarget target);

        void Write(LogLevel level, string source, object message);

        void AddStackFrameIgnore(Type type);
    }
}
