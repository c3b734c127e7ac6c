/*
 * Declares the logging calls at five levels, each taking a message, an exception or both. It also
 * declares InfoFormat and GetLogFileName, which gives the path of the file being written.
 */
using System;

namespace ShopToolsServerless.Log
{
    public interface ILogService
    {
        void Fatal(string errorMessage);
        void Fatal(string errorMessage, Exception exception);
        void Error(string errorMessage);
        void Error(Exception exception);
        void Error(string errorMessage, Exception exception);
        void Warn(string message);
        void Warn(string message, Exception exception);
        void Info(string message);
        void Info(string message, Exception exception);
        void Debug(string message);
        void Debug(string message, Exception exception);
        void InfoFormat(string message);
        string GetLogFileName();
    }
}
