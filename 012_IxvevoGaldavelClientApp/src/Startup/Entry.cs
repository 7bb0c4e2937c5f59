/*
 * Process entry point that takes an optional host name from the command line, hooks a last-chance
 * handler for unhandled exceptions and runs the single-instance wrapper, which starts App. On
 * failure both the catch block and the handler call ClosePipe, which sends an exit message over
 * the named pipe and waits for it to stop, and both leave exit code 1.
 */
using log4net;
using System;
using Ixvevo.LorreVio.Common.Services;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Threading.Tasks;

namespace Ixvevo.GaldavelClient.App.Startup
{
    public static class Entry
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(LoggerService));
        private static readonly object LockExceptionHandler = new object();

        [STAThread]
        public static void Main(string[] args)
        {
            Log.Info("APP_INITIALIZATION: Galdavel Client application started.");
            string serverName = String.Empty;
            SingleInstanceApplication program = null;

            try
            {
                // The host name is taken only when exactly one argument is given, so ["srv01"]
                // yields "srv01", while no arguments or two arguments leave it empty.
                if (args != null && args.Any())
                {
                    if (args.Length == 1)
                    {
                        serverName = args[0];
                    }
                }

                AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionMessage;


                program = new SingleInstanceApplication();
                program.HostName = serverName;
                program.Run();
            }
            catch (Exception ex)
            {
                // Reached for exceptions that Run rethrows; Run's finally block has already set
                // exit code -1, and the assignment below overwrites it with 1.
                Log.Info("APP_INITIALIZATION: Galdavel Client application exception. " + ex.Message + " " + ex.StackTrace);
                ClosePipe();
                Environment.ExitCode = 1;
            }
            finally
            {
                if (program != null)
                {
                    program.Dispose();
                }
            }
        }

        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        static void UnhandledExceptionMessage(object obj, UnhandledExceptionEventArgs args)
        {
            if (args.ExceptionObject is TaskCanceledException)
            {
                Log.Error("APP_INITIALIZATION: Galdavel Client application has finished. Uncaught exceptions!");
                ClosePipe();
                Environment.Exit(1);

            }

            // Serializes threads that arrive here at the same time; Environment.Exit does not
            // return, so the first thread to hold the lock ends the process.
            lock (LockExceptionHandler)
            {
                Log.Error("APP_INITIALIZATION: Galdavel Client application has finished. Uncaught exceptions!");
                ClosePipe();
                Environment.Exit(1);
            }
        }

        private static void ClosePipe()
        {
            var svcNamedPipe = ServiceLocator.Get<INamedPipesService>();
            if (svcNamedPipe != null && svcNamedPipe.Status == NamedPipesServicestatus.Started)
            {
                ServiceLocator.Get<ILoggerService>().Info("    --> Sending KO");
                svcNamedPipe.InBox.EnqueueFromString((int)ComLibMessageCodes.eExitMessage, "KO");
                svcNamedPipe.Stop();
                // Spins without delay until the service reports Stopped, so the caller does not
                // continue until the pipe has shut down.
                while (svcNamedPipe.Status != NamedPipesServicestatus.Stopped) { }
            }
        }
    }
}
