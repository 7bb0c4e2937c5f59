/*
 * Ensures that only one copy runs per user: a named mutex is created with initial ownership, and
 * only the process that created it builds and runs App. A later process finds that the mutex
 * already exists, looks up another running process with the same name, brings its main window to
 * the front and restores it, then returns without starting a UI. Run disposes the App and the
 * mutex in its finally block and sets exit code -1 when it did not finish normally.
 */
using log4net;
using System;
using Ixvevo.LorreVio.Common.Services;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace Ixvevo.GaldavelClient.App.Startup
{
	public class SingleInstanceApplication : IDisposable
	{
		#region Constants and Fields

		/// <summary>
		/// Show command passed to ShowWindow to restore the other instance's window.
		/// </summary>
		private const int SwRestore = 9;
		private readonly string m_instanceIdentity;
		private static readonly ILog Log = LogManager.GetLogger(typeof(LoggerService));
		private App m_app;
		private Mutex m_singleInstanceMutex;
		private bool m_disposed;

		#endregion

		#region Native Methods

		[DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
		private static extern int SetForegroundWindow(IntPtr wnd);

		[DllImport("user32.dll", EntryPoint = "ShowWindow")]
		private static extern bool ShowWindow(IntPtr wnd, int cmdShow);

		#endregion

		#region Constructors and Destructors

		/// <summary>
		///     Initializes a new instance of the <see cref="SingleInstanceApplication" /> class.
		/// </summary>
		///
		public SingleInstanceApplication()
		{
			// The mutex name joins the calling assembly's full name and the user name, so two
			// users on one machine each get their own instance, while a second start by the same
			// user is redirected to the first.
			m_instanceIdentity = Assembly.GetCallingAssembly().FullName + ":" + Environment.UserName;
		}

		~SingleInstanceApplication()
		{
			Dispose(false);
		}

		#endregion

		#region Public Properties

		/// <summary>
		///     Gets the application.
		/// </summary>
		public App App
		{
			get { return m_app; }
		}

		public string HostName { get; set; }

		#endregion

		#region Methods

		/// <summary>
		///     Runs the specified single instance application.
		/// </summary>
		public void Run()
		{
			bool completed = false;
			try
			{
				bool created;
				m_singleInstanceMutex = new Mutex(true, m_instanceIdentity, out created);
				if (created)
				{
					m_app = new App();
					m_app.HostName = HostName;
					m_app.Run();
					m_singleInstanceMutex.Close();
				}

				else
				{
					Process current = Process.GetCurrentProcess();
					// Picks the first process other than this one whose name matches exactly under
					// ordinal comparison; if none is found, nothing is shown and Run still counts
					// as completed.
					Process other = Process.GetProcesses().Where(process => process.Id != current.Id && process.ProcessName.Equals(current.ProcessName, StringComparison.Ordinal)).FirstOrDefault();
					if (other != null)
					{
						SetForegroundWindow(other.MainWindowHandle);
						ShowWindow(other.MainWindowHandle, SwRestore);
					}
				}

				completed = true;
			}
			catch (StackOverflowException ex)
			{
				Log.Error("APP_INITIALIZATION: Application needs to shut down now. " + ex.Message);
			}
			catch (CustomLoginException ex)
			{
				Log.Error("APP_INITIALIZATION: Application needs to shut down now. " + ex.Message);
			}
			catch (Exception ex)
			{
				Log.Error("APP_INITIALIZATION: Application needs to shut down now. " + ex.Message);
				throw;
			}
			finally
			{
				if (m_app != null)
				{
					m_app.Dispose();
				}

				if (m_singleInstanceMutex != null)
				{
					m_singleInstanceMutex.Dispose();
				}

				// completed stays false whenever a catch runs; for the catches that only log, -1
				// is the final exit code, while a rethrown exception lets Entry replace it.
				if (!completed)
				{
					Environment.ExitCode = -1;
				}
			}
		}

		#endregion

		#region Implementation of IDisposable

		/// <summary>
		///     Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		///     Liberamos los recursos. De GC y los nuestros.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (m_disposed)
			{
				return;
			}

			if (disposing)
			{
				if (m_app != null)
				{
					m_app.Dispose();
				}

				if (m_singleInstanceMutex != null)
				{
					m_singleInstanceMutex.Dispose();
				}
			}

			m_disposed = true;
		}

		#endregion
	}
}
