/*
 * Sets up NLog file logging under the user's roaming AppData folder and wraps logger retrieval and
 * shutdown. ConfigureLogger acts only while no configuration exists, so repeated calls keep the
 * first setup.
 */
using NLog;
using NLog.Config;
using NLog.Targets;
using System;
using System.IO;
using System.Windows;

namespace PLM_CAD.Core.Models
{
    public class Logger
    {

        public static void ConfigureLogger()
        {
            if (LogManager.Configuration == null)
            {
                try
                {
                    var config = new LoggingConfiguration();

                    string folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CynoviaLogFiles");

                    if (Directory.Exists(folderPath) is false)
                    {
                        Directory.CreateDirectory(folderPath);
                    }

                    string filepath = Path.Combine(folderPath, "logfile.txt");

                    // Writes to a single log file that is archived daily and kept for up to 15
                    // days. The file is not held open between writes.
                    var logfile = new FileTarget("logFile")
                    {
                        Layout = "${longdate}||${logger}||${callsite-linenumber}||${level:uppercase=true}||${message}",
                        ArchiveNumbering = ArchiveNumberingMode.Date,
                        FileName = filepath,
                        CreateDirs = true,
                        KeepFileOpen = false,
                        OpenFileCacheTimeout = 10,
                        MaxArchiveDays = 15,
                        ArchiveEvery = FileArchivePeriod.Day
                    };
                    // Only Info through Fatal are written, so Debug and Trace messages are
                    // dropped.
                    config.AddRule(LogLevel.Info, LogLevel.Fatal, logfile);
                    LogManager.Configuration = config;
                }
                catch (Exception e)
                {
                    // A setup failure is shown to the user rather than thrown, and logging stays
                    // unconfigured.
                    MessageBox.Show(e.Message);
                }

            }
        }

        public static NLog.Logger GetLogger()
        {
            return LogManager.GetCurrentClassLogger();
        }

        public static void FlushLogger()
        {
            // Flushes pending log entries and closes all targets.
            LogManager.Shutdown();
        }

    }
}
