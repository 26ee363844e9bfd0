/*
 * Appends one timestamped line per call to a log file in a Logs folder under the application base
 * directory, creating the folder when it is absent; each prefix and local calendar day gets its
 * own file.
 */
using System;
using System.IO;

namespace FT
{
    public static class LogWriter
    {
        private static readonly object fileLock = new object();

        public static void WriteLog(string page, string method, string message, string prefix)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
            Directory.CreateDirectory(folder);
            DateTime now = DateTime.Now;
            // The static lock serializes appends within this process only.
            lock (fileLock)
            {
                File.AppendAllText(Path.Combine(folder, prefix + "_" + now.ToString("yyyyMMdd") + ".log"),
                    now.ToString("yyyy-MM-dd HH:mm:ss") + " " + page + " " + method + " " + message + Environment.NewLine);
            }
        }
    }
}
