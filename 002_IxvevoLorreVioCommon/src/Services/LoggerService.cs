/*
 * Forwards Debug, Info, Warning and Error messages to one static log4net logger shared by all
 * instances. Constructing an instance sets up the assembly's log4net repository from
 * log4net.config in the program's base directory. This happens only when the repository is not yet
 * configured and the file exists.
 */
using System;
using System.IO;
using log4net;
using log4net.Config;

namespace Ixvevo.LorreVio.Common.Services
{
    /// <summary>
    /// Writes through log4net under the LoggerService logger, the one Entry and
    /// ServicesInitialization use. The client's configuration is log4net.config beside the program.
    /// </summary>
    public class LoggerService : ILoggerService
    {
        public const string ConfigurationFile = "log4net.config";

        private static readonly ILog Log = LogManager.GetLogger(typeof(LoggerService));

        public LoggerService()
        {
            var repository = LogManager.GetRepository(typeof(LoggerService).Assembly);
            var file = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile));
            // If the repository is already configured, or the file is absent, the existing log4net
            // setup is left as it is.
            if (!repository.Configured && file.Exists)
            {
                // Watches the file, so edits to it are applied while the program runs.
                XmlConfigurator.ConfigureAndWatch(repository, file);
            }
        }

        public void Debug(string message)
        {
            Log.Debug(message);
        }

        public void Info(string message)
        {
            Log.Info(message);
        }

        public void Warning(string message)
        {
            Log.Warn(message);
        }

        public void Error(string message)
        {
            Log.Error(message);
        }
    }
}
