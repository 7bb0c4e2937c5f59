namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Utilities
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services;

    /// <summary>
    /// Print queues and drivers of the Windows spooler, through pnputil and the PrintManagement
    /// commands of PowerShell. Each Add method returns the created queue's name, or "" on failure.
    /// </summary>
    public class PrinterQueueManager
    {
        public string AddTcpIPPrinter(string ip, string queue, string inf, string driver)
        {
            string port = "IP_" + ip;
            return AddDriver(inf, driver)
                && (Run("powershell", PowerShell("if (-not (Get-PrinterPort -Name " + Quote(port) + " -ErrorAction SilentlyContinue)) { Add-PrinterPort -Name " + Quote(port) + " -PrinterHostAddress " + Quote(ip) + " }")))
                && AddQueue(queue, driver, port) ? queue : string.Empty;
        }

        public string AddFilePrinter(string queue, string inf, string driver)
        {
            return AddDriver(inf, driver) && AddQueue(queue, driver, "FILE:") ? queue : string.Empty;
        }

        /// <summary>
        /// ip is the USB port the printer is on. A USB installer, when given, stages the driver
        /// for plug and play instead of the .inf.
        /// </summary>
        public string AddUsbPrinter(string ip, string queue, string inf, string usbInstaller, string driver, string version, string driverType)
        {
            Trace("AddUsbPrinter " + driver + " " + version + " (" + driverType + ")");
            bool staged = string.IsNullOrEmpty(usbInstaller) ? AddDriver(inf, driver) : Run(usbInstaller, string.Empty) && AddDriver(inf, driver);
            return staged && AddQueue(queue, driver, ip) ? queue : string.Empty;
        }

        public bool DeleteQueuePrinter(string queue)
        {
            return Run("powershell", PowerShell("Remove-Printer -Name " + Quote(queue)));
        }

        public bool ExistDriver(string driver)
        {
            return Run("powershell", PowerShell("Get-PrinterDriver -Name " + Quote(driver)));
        }

        public bool IsDriverInUse(string driver)
        {
            return Run("powershell", PowerShell("if (-not (Get-Printer | Where-Object DriverName -eq " + Quote(driver) + ")) { exit 1 }"));
        }

        public bool DeletePrinterDriver(string driver)
        {
            return Run("powershell", PowerShell("Remove-PrinterDriver -Name " + Quote(driver) + " -RemoveFromDriverStore"));
        }

        /// <summary>
        /// A restart of the spooler releases the driver's files before it is removed.
        /// </summary>
        public bool DeletePrinterDriverStoppingSpooler(string driver)
        {
            return Run("powershell", PowerShell("Restart-Service -Name Spooler -Force; Remove-PrinterDriver -Name " + Quote(driver) + " -RemoveFromDriverStore"));
        }

        /// <summary>
        /// packagePath is the driver's self-extracting package: run, it unpacks into the folder
        /// named after it, whose .inf is then installed.
        /// </summary>
        public bool UpdateDriver(string driver, string packagePath)
        {
            string folder = Path.Combine(Path.GetDirectoryName(packagePath), Path.GetFileNameWithoutExtension(packagePath));
            return Run(packagePath, string.Empty) && Directory.Exists(folder)
                && Directory.GetFiles(folder, "*.inf").Length > 0 && AddDriver(Directory.GetFiles(folder, "*.inf")[0], driver);
        }

        private static bool AddDriver(string inf, string driver)
        {
            return Run("pnputil", "/add-driver \"" + inf + "\" /install")
                && Run("powershell", PowerShell("Add-PrinterDriver -Name " + Quote(driver)));
        }

        private static bool AddQueue(string queue, string driver, string port)
        {
            return Run("powershell", PowerShell("if (-not (Get-Printer -Name " + Quote(queue) + " -ErrorAction SilentlyContinue)) { Add-Printer -Name " + Quote(queue) + " -DriverName " + Quote(driver) + " -PortName " + Quote(port) + " }"));
        }

        private static string PowerShell(string command)
        {
            return "-NoProfile -NonInteractive -Command \"$ErrorActionPreference = 'Stop'; " + command.Replace("\"", "\\\"") + "\"";
        }

        private static string Quote(string value)
        {
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }

        /// <summary>
        /// Runs a program hidden and waits for it; true when it ends with 0.
        /// </summary>
        private static bool Run(string fileName, string arguments)
        {
            try
            {
                using (Process process = Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = false, CreateNoWindow = true }))
                {
                    process.WaitForExit();
                    Trace(fileName + " " + arguments + " --> " + process.ExitCode);
                    return process.ExitCode == 0;
                }
            }
            catch (Win32Exception e)
            {
                Trace(fileName + " could not start: " + e.Message);
                return false;
            }
        }

        private static void Trace(string text)
        {
            HPDIntegratedInstallerLogger.Logger.Info("PrinterQueueManager: " + text);
        }
    }
}
