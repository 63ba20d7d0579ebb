/*
 * Writes log lines for the app and, when asked, sends them to the server. LogMessage and
 * LogException format one line each and hand it to SaveLogToFile, which appends to the path fixed
 * once by the constructor. UploadLogsToServer resolves the platform helper, zip provider and
 * service call from the container at call time, sends the zipped data under a name built by
 * GetLogFileName, and empties the log folder on success. Failures while writing go only to debug
 * output; failures in upload and delete are logged and reported as false.
 */
using System;
using System.Threading.Tasks;
using DraneTro.Common.Business.Constants;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.DataModel.Models;
using System.IO;
using Unity;

namespace DraneTro.Common.Business.Helpers
{
    /// <summary>
    /// Appends timestamped lines to a file under MyDocuments/logs named by the instance's start
    /// time; instances started in the same second share it. The lock is static, so all instances
    /// take turns on file access.
    /// </summary>
    public class Logger : ILogger
    {
        private static object syncLock = new object();
        private readonly IUnityContainer _unityContainer;
        /// <summary>
        /// Set once in the constructor and never changed, so after ClearLogs later appends recreate
        /// a file of the same name in the recreated folder.
        /// </summary>
        private string _logFilePath;

        /// <summary>
        /// The folder the log files are written to.
        /// </summary>
        public static string LogFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Constants.LOG_FOLDER_NAME);

        public Logger(IUnityContainer unityContainer)
        {
            _unityContainer = unityContainer;
            // Runs in the constructor so the folder exists before the first append.
            CreateNewLogFile();
        }
        public void LogException(LogLevel logLevel, string hostName, string module, Exception exception)
        {
            var evt = $"[{DateTimeOffset.Now}] : {logLevel} : [{hostName};{module}] : Exception \"{exception.Message}\". Stacktrace:{Environment.NewLine}{exception.StackTrace}";
            SaveLogToFile(evt);
        }

        public void LogMessage(LogLevel logLevel, string hostName, string module, string message)
        {
            var evt = $"[{DateTimeOffset.Now}] : {logLevel} : [{hostName};{module}] : {message}";
            SaveLogToFile(evt);
        }

        private void CreateNewLogFile()
        {
            var basePath = LogFolder;
            // Named by local start time in the pattern yyyyMMdd-HHmmss.log; nothing is written
            // here, and the file itself appears on the first append.
            var logFilePath = Path.Combine(basePath, $"{DateTime.Now:yyyyMMdd-HHmmss}.log");

            // The folder is created only when this file name is not already present;
            // CreateDirectory does nothing if the folder exists.
            if (!File.Exists(logFilePath))
            {
                Directory.CreateDirectory(basePath);
            }
            _logFilePath = logFilePath;
        }

        public void ClearLogs()
        {
            var logDirectory = LogFolder;
            // With no folder nothing happens. The delete and recreate share the append lock, so no
            // line is written between them and later appends still find the folder.
            if (Directory.Exists(logDirectory))
            {
                lock (syncLock)
                {
                    Directory.Delete(logDirectory, true);
                    Directory.CreateDirectory(logDirectory);
                }
            }
        }

        public bool DeleteFile(string filePath)
        {
            try
            {
                // File.Delete does not throw for a missing file, so a missing path still returns
                // true; other errors are logged to the current file.
                File.Delete(filePath);
                return true;
            }
            catch (Exception ex)
            {
                LogException(LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(Logger), ex);
                return false;
            }
        }

        /// <summary>
        /// Catches every error, so logging never throws back to its caller.
        /// </summary>
        private void SaveLogToFile(string text)
        {
            try
            {
                lock (syncLock)
                {
                    File.AppendAllText(_logFilePath, $"{text}{Environment.NewLine}");
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }
        }
        public async Task<bool> UploadLogsToServer()
        {
            bool isSuccessful = false;
            try
            {
                var platformSpecificHelper = _unityContainer.Resolve<IPlatformSpecificHelper>();
                // Written to the current log before the zip data is built.
                LogMessage(LogLevel.Information, Helpers.Constants.MODULE_NAME, nameof(Logger), $"Application version is {platformSpecificHelper.ApplicationVersion}");
                byte[] data = _unityContainer.Resolve<IZipFiling>().GetZipFileData();
                // Null or empty zip data sends nothing and leaves the result false.
                if (data != null && data.Length > 0)
                {
                    UserLogRequest logRequest = new UserLogRequest
                    {
                        Logbyte = data,
                        FileName = GetLogFileName(platformSpecificHelper),
                        UserName = platformSpecificHelper.LoginId
                    };

                    if (platformSpecificHelper.GetIsHostReachable())
                    {
                        isSuccessful = await _unityContainer.Resolve<IServiceCall>().SendLogFile(logRequest);
                        if (isSuccessful)
                        {
                            // The folder is cleared before the next line is logged, so that
                            // message starts the fresh log.
                            ClearLogs();
                            LogMessage(LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(Logger), "Successfully sent log file to server. Clearing and restarting logs.");
                        }
                        else
                        {
                            LogMessage(LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(Logger), "Failed sending log file.");
                        }
                    }
                    else
                    {
                        LogMessage(LogLevel.Warning, Helpers.Constants.MODULE_NAME, nameof(Logger), "Server not reachable. Not sending log file to server.");
                    }
                }
                else
                {
                    LogMessage(LogLevel.Warning, Helpers.Constants.MODULE_NAME, nameof(Logger), "Log file has no data. Not sending log file to server.");
                }
            }
            catch (Exception ex)
            {
                // An exception thrown before a successful send leaves the result false.
                LogException(LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(Logger), ex);
            }
            return isSuccessful;
        }

        private static string GetLogFileName(IPlatformSpecificHelper platformSpecificHelper)
        {
            string authenticationId = platformSpecificHelper.AuthenticationGuid;
            string loginId = platformSpecificHelper.LoginId;
            // A name is built when either ID is non-empty, e.g. login "p1" with no GUID gives
            // "p1_<yyyyMMdd-HHmmss>_"; with both empty the name is an empty string.
            if (!string.IsNullOrEmpty(authenticationId) || !string.IsNullOrEmpty(loginId))
            {
                return $"{loginId}_{DateTime.Now:yyyyMMdd-HHmmss}_{authenticationId}";
            }
            return string.Empty;
        }
    }
}
