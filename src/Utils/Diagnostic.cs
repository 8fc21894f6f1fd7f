/*
 * Offers static logging entry points that all write through one lazily built log. The first write
 * creates it with a debug target and, when a path is known, a zipped file target. LogPath must be
 * set, for example by WriteInMyDocuments, before that first write, because it is not read again
 * afterwards. Execute brackets work with BEGIN and END lines and logs, then rethrows, any
 * exception.
 */
using System;
using System.IO;
using System.Reflection;
using CYTENIA.Advance.TDP.DT.Utils.Log;

namespace CYTENIA.Advance.TDP.DT.Utils
{
    public static class Diagnostic
    {
        private static ILog log;

        public static string LogPath { get; set; }

        public static void Write(object message)
        {
            GetLog().Write(LogLevel.Trace, null, message);
        }

        public static void Write(Exception exception)
        {
            GetLog().Write(LogLevel.Error, null, exception);

            // Recurses down the InnerException chain, so each nested exception gets its own error
            // entry, outermost first.
            if (exception.InnerException != null)
            {
                Write(exception.InnerException);
            }
        }

        public static void Error(string format, params object[] args)
        {
            GetLog().Write(LogLevel.Error, null, format.F(args));
        }

        public static void Write(string format, params object[] args)
        {
            // Without the cast, overload resolution would pick this method again in its expanded
            // form and recurse forever.
            Write((object)format.F(args));
        }

        public static void WriteDebug(string format, params object[] args)
        {
            GetLog().Write(LogLevel.Debug, null, format.F(args));
        }

        public static void Execute(string message, Action action)
        {
            try
            {
                Write("BEGIN: " + message);
                // The finally block logs END on success and on failure; a failure also logs its
                // exception chain before rethrowing with the original stack.
                action();
            }
            catch (Exception ex)
            {
                Write(ex);
                throw;
            }
            finally
            {
                Write("END: " + message);
            }
        }

        public static T Execute<T>(string message, Func<T> func)
        {
            try
            {
                Write("BEGIN: " + message);
                // Same bracketing as the Action overload, passing through the function's result.
                return func();
            }
            catch (Exception ex)
            {
                Write(ex);
                throw;
            }
            finally
            {
                Write("END: " + message);
            }
        }

        public static void WriteInMyDocuments()
        {
            try
            {
                var myDocPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                var logPath = Path.Combine(myDocPath, @"Logs\");
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }

                var appName = Assembly.GetEntryAssembly().GetName().Name;
                // The file name holds year and month, so a run in a new month gets a new file.
                var logName = DateTime.Now.ToString("yyyy-MM");

                var name = $"{appName}.{logName}.log";
                LogPath = Path.Combine(logPath, name);
            }
            catch (Exception ex)
            {
                // If the folder step fails, LogPath stays as it was. Logging the failure then
                // builds the log, using the current-directory path if LogPath is null.
                Write("Cannot write logs to MyDocuments\\Logs folder");
                Write(ex);
            }
        }

        private static void EnsureLogIsConfigured()
        {
            // Built only once; later calls return at once, so targets and the start banner are set
            // up a single time.
            if (log != null)
            {
                return;
            }

            log = new BalancedLog();
            log.AddStackFrameIgnore(typeof(Diagnostic));
            log.AddTarget(new DebugLogTarget());

            // A path set by WriteInMyDocuments takes priority; otherwise the log goes under the
            // current directory.
            var path = LogPath ?? GetLogPath();
            if (!string.IsNullOrEmpty(path))
            {
                // The target path gets .zip appended, so Log.log becomes Log.log.zip.
                log.AddTarget(new PackageLogTarget(path + ".zip"));
            }

            log.Write(LogLevel.Trace, "SYSTEM", "LOG STARTED **********************************");
        }

        private static ILog GetLog()
        {
            EnsureLogIsConfigured();
            return log;
        }

        private static string GetLogPath()
        {
            try
            {
                var directory = Environment.CurrentDirectory;

                // An existing directory, or a path ending in a backslash, gets Log.log inside it;
                // otherwise the directory string itself is used as the file path.
                if (Directory.Exists(directory) || directory.EndsWith("\\"))
                {
                    return Path.Combine(directory, "Log.log");
                }

                return directory;
            }
            catch
            {
                // Any failure here yields null, which leaves only the debug target.
                return null;
            }
        }
    }
}
