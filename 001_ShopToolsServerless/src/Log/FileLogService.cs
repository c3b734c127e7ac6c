/*
 * Wraps a log4net logger for one class behind ILogService. Every message string is passed through
 * the Masking extension before log4net gets it. The logger is fetched once by type in the
 * constructor and reused for all calls. GetLogFileName looks through the repository's appenders to
 * report where file output goes.
 */
using log4net;
using ShopToolsServerless.Extensions;
using System;

namespace ShopToolsServerless.Log
{
    public class FileLogService : ILogService
    {
        private readonly ILog _logger;
        public FileLogService(Type logClass)
        {
            _logger = LogManager.GetLogger(logClass);
        }

        public void Fatal(string errorMessage)
        {
            _logger.Fatal(errorMessage.Masking());
        }

        public void Fatal(string errorMessage, Exception exception)
        {
            _logger.Fatal(errorMessage.Masking(), exception);
        }

        public void Error(string errorMessage)
        {
            _logger.Error(errorMessage.Masking());
        }

        public void Error(Exception exception)
        {
            // No message text is given, so only the exception is logged and nothing goes through
            // Masking.
            _logger.Error(null, exception);
        }

        public void Error(string errorMessage, Exception exception)
        {
            _logger.Error(errorMessage.Masking(), exception);
        }

        public void Warn(string message)
        {
            _logger.Warn(message.Masking());
        }

        public void Warn(string message, Exception exception)
        {
            _logger.Warn(message.Masking(), exception);
        }

        public void Info(string message)
        {
            _logger.Info(message.Masking());
        }

        public void Info(string message, Exception exception)
        {
            _logger.Info(message.Masking(), exception);
        }

        public void Debug(string message)
        {
            _logger.Debug(message.Masking());
        }

        public void Debug(string message, Exception exception)
        {
            _logger.Debug(message.Masking(), exception);
        }
        public void InfoFormat(string message)
        {
            // This is called with no format arguments, so the masked text is the whole format
            // string.
            _logger.InfoFormat(message.Masking());
        }

        public string GetLogFileName()
        {
            var path = default(string);
            var appender = _logger.Logger.Repository.GetAppenders();
            foreach (var a in appender)
            {
                var t = a.GetType();
                // The type check is exact: only FileAppender and RollingFileAppender themselves
                // match, not other subclasses. The first match in the appender list wins.
                if (t.Equals(typeof(log4net.Appender.FileAppender)) || t.Equals(typeof(log4net.Appender.RollingFileAppender)))
                {
                    path = ((log4net.Appender.FileAppender)a).File;
                    break;
                }
            }

            // Stays null when no matching file appender is configured.
            return path;
        }
    }
}
