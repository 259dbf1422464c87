/*
 * Writes text to a log file next to the executing assembly, appending when the file exists and
 * creating it otherwise.
 */
using System.IO;
using System.Reflection;

namespace LoginMain
{
    public static class MainLog
    {
        public static string LogFileName = "login.log";
        static string logPath;
        
        public static void SaveLog(string log)
        {
            // The path is built once, on the first call, so changing LogFileName after that has no
            // effect.
            if (logPath == null)
            {
                logPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),LogFileName);
            }

            if (File.Exists(logPath))
            {
                File.AppendAllText(logPath, log);
            }
            else
            {
                File.WriteAllText(logPath, log);
            }
        }

        public static void Log(string log)
        {
            
        }
    }
}
