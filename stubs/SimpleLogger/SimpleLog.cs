// Stand-in for the SimpleLogger library, which no package registry serves: only the members that
// DalreVan calls. Each call appends one timestamped line to a log file in the folder given.
using System;
using System.IO;

namespace SimpleLogger
{
    public static class SimpleLog
    {
        private static readonly object gate = new object();
        private static string logDir = AppDomain.CurrentDomain.BaseDirectory;

        public static void SetLogDir(string logDir, bool createIfNotExisting)
        {
            if (createIfNotExisting)
            {
                Directory.CreateDirectory(logDir);
            }
            SimpleLog.logDir = logDir;
        }

        public static void Info(string message, bool useBackgroundTask)
        {
            Write("Info", message);
        }

        public static void Error(string message, bool useBackgroundTask)
        {
            Write("Error", message);
        }

        private static void Write(string level, string message)
        {
            string file = Path.Combine(logDir, DateTime.Now.ToString("yyyy_MM_dd") + ".log");
            lock (gate)
            {
                File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + level + " " + message + Environment.NewLine);
            }
        }
    }
}
