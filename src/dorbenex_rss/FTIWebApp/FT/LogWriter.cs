using System;
using System.IO;

namespace FT
{
    public static class LogWriter
    {
        public static void WriteLog(string page, string method, string message, string prefix)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
            Directory.CreateDirectory(folder);
            DateTime now = DateTime.Now;
            File.AppendAllText(Path.Combine(folder, prefix + "_" + now.ToString("yyyyMMdd") + ".log"),
                now.ToString("yyyy-MM-dd HH:mm:ss") + " " + page + " " + method + " " + message + Environment.NewLine);
        }
    }
}
