/*
 * Sends each formatted message to System.Diagnostics.Trace and so to its registered listeners.
 */
using System.Diagnostics;

namespace CYTENIA.Advance.TDP.DT.Utils.Log
{
    public sealed class TraceLogTarget : ILogTarget
    {
        public void Write(ILogMessage message, ILogMessageFormatter formatter)
        {
            Trace.WriteLine(formatter.Format(message));
        }
    }
}
