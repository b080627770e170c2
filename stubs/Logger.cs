// Stand-in for the wizard host's Logger library (the maker's own, not to be had): the log object
// that the host hands to every step. Each call appends one line to the log file.
using System;
using System.IO;

namespace Logger
{
    public class Log
    {
        private readonly string filePath;
        private readonly object fileLock = new object();

        public Log(string filePath)
        {
            this.filePath = filePath;
        }

        public void LogFunctionEntry(string functionName)
        {
            Write("ENTER", functionName, "");
        }

        public void LogFunctionExit(string functionName)
        {
            Write("EXIT", functionName, "");
        }

        public void LogInfo(string functionName, string text)
        {
            Write("INFO", functionName, text);
        }

        public void LogError(string functionName, string text)
        {
            Write("ERROR", functionName, text);
        }

        public void LogFatalError(string functionName, string text)
        {
            Write("FATAL", functionName, text);
        }

        private void Write(string level, string functionName, string text)
        {
            lock (fileLock)
            {
                File.AppendAllText(filePath, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}: {3}{4}",
                    DateTime.Now, level, functionName, text, Environment.NewLine));
            }
        }
    }
}
