/*
 * Logging contract: record a message or an exception with a level, host name and module; clear the
 * stored logs; and upload them, with upload success returned as a bool.
 */
using DraneTro.Common.Business.Constants;
using System;
using System.Threading.Tasks;

namespace DraneTro.Common.Business.Interfaces
{
    public interface ILogger
    {
        void LogException(LogLevel logLevel, string hostName, string module, Exception exception);

        void LogMessage(LogLevel logLevel, string hostName, string module, string message);

        void ClearLogs();

        Task<bool> UploadLogsToServer();
    }
}
