/*
 * Accepts every message and discards it without using the formatter.
 */
namespace CYTENIA.Advance.TDP.DT.Utils.Log
{
    public sealed class DebugLogTarget : ILogTarget
    {
        public void Write(ILogMessage message, ILogMessageFormatter formatter)
        {
        }
    }
}
