/*
 * Queues log messages from any thread and writes them on one background thread, so callers of
 * Write never wait on the targets. The worker passes each message to the base class's WriteMessage
 * until the thread that constructed the log is stopping or aborting, then drains the queue once
 * more. Which thread builds the log therefore decides when logging ends.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace CYTENIA.Advance.TDP.DT.Utils.Log
{
    public sealed class BalancedLog : Log
    {
        private const int lowSleepTime = 1;
        private const int mediumSleepTime = 10;
        private const int highSleepTime = 200;
        private const int lowMessagesCount = 100;
        private const int mediumMessagesCount = 2;

        private readonly Thread parentThread;
        private readonly Thread workerThread;
        /// <summary>
        /// Any of these flags on the parent thread ends the worker's main loop.
        /// </summary>
        private readonly System.Threading.ThreadState terminatingState;

        private readonly ConcurrentQueue<ILogMessage> messages = new ConcurrentQueue<ILogMessage>();

        public BalancedLog()
        {
            parentThread = Thread.CurrentThread;
            terminatingState = System.Threading.ThreadState.StopRequested | System.Threading.ThreadState.Stopped | System.Threading.ThreadState.AbortRequested | System.Threading.ThreadState.Aborted;
            workerThread = new Thread(DoProcess) { Name = "Logger thread", IsBackground = true };
            workerThread.Start();
        }

        public override void Write(LogLevel level, string source, object message)
        {
            // The stack trace is taken here on the caller's thread, since on the worker it would
            // hold only the logger's own frames; file and line data are gathered only when
            // CaptureSourceDetails is set.
            var stack = UseStackTrace ? new StackTrace(CaptureSourceDetails) : null;
            var messageToWrite = new LogMessage(level, message, source, stack);
            messages.Enqueue(messageToWrite);
        }

        private bool IsTerminating()
        {
            var parentThreadState = parentThread.ThreadState;
            return (parentThreadState & terminatingState) != 0;
        }

        private void DoProcess()
        {
            ILogMessage message;
            // Writes every queued message each pass, then sleeps for a time chosen from the queue
            // length.
            while (!IsTerminating())
            {
                while (messages.TryDequeue(out message))
                {
                    WriteMessage(message);
                }

                var sleepTime = ComputeTime();
                Thread.Sleep(sleepTime);
            }

            while (messages.TryDequeue(out message))
            {
                WriteMessage(message);
            }
        }

        /// <summary>
        /// A fuller queue gives a shorter sleep: 2 or fewer pending messages sleep 200 ms, 3 to 100
        /// sleep 10 ms, and more than 100 sleep 1 ms.
        /// </summary>
        private int ComputeTime()
        {
            if (messages.Count <= lowMessagesCount)
            {
                if (messages.Count <= mediumMessagesCount)
                {
                    return highSleepTime;
                }
                return mediumSleepTime;
            }
            return lowSleepTime;
        }
    }
}
