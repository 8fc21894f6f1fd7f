/*
 * Severity codes, numerically ascending from Debug at 0 to Error at 3.
 */
namespace CYTENIA.Advance.TDP.DT.Utils.Log
{
    public enum LogLevel : int
    {
        Debug = 0,
        Trace = 1,
        Warn  = 2,
        Error = 3,
    }
}
