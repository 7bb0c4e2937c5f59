/*
 * Wraps Microsoft.Win32 registry access for the installer. Every root name except HKCU maps to the
 * local machine hive, and calls without a view open the 32-bit view. Writers catch argument,
 * access, I/O and security exceptions and return false; readers return null, false or 0 when a key
 * is missing. Beside these sit a version comparison, an OS architecture string and the free space
 * of the temp folder's drive.
 */
namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Utilities
{
    using System;
    using System.IO;
    using Microsoft.Win32;

    /// <summary>
    /// Registry roots. HKLM, LocalMachine, PreferenceKey and Installation are the one hive the
    /// installer writes its keys in, under the names its callers use.
    /// </summary>
    public enum HPDesignjetTypeOfRegistryBase
    {
        /// <summary>
        /// Because the aliases share value 0, any of them selects the machine hive in OpenBase.
        /// </summary>
        HKLM = 0,
        LocalMachine = HKLM,
        PreferenceKey = HKLM,
        Installation = HKLM,
        HKCU,
    }

    /// <summary>
    /// Reads and writes the installer's registry keys. Calls without a view use the 32-bit view,
    /// where the installer's own keys are read.
    /// </summary>
    public static class HPDesignjetModifyRegistry
    {
        public static bool CreateRegisterEntry(string name, string value, string keyPath, HPDesignjetTypeOfRegistryBase root, RegistryValueKind kind)
        {
            try
            {
                using (RegistryKey key = OpenBase(root, RegistryView.Registry32).CreateSubKey(keyPath))
                {
                    // A null value is stored as an empty string, and a kind of Unknown becomes
                    // String. CreateSubKey opens the key if it already exists.
                    key.SetValue(name, value ?? string.Empty, kind == RegistryValueKind.Unknown ? RegistryValueKind.String : kind);
                }

                return true;
            }
            catch (Exception e) when (e is ArgumentException || e is UnauthorizedAccessException || e is IOException || e is System.Security.SecurityException)
            {
                return false;
            }
        }

        public static object ReadRegisterEntry(string name, string keyPath, HPDesignjetTypeOfRegistryBase root, RegistryView view)
        {
            using (RegistryKey key = Open(keyPath, root, view))
            {
                // A missing key, an empty path and a missing value all give null, so callers
                // cannot tell these cases apart.
                return key?.GetValue(name);
            }
        }

        public static bool ExistRegisterEntry(string name, string keyPath, HPDesignjetTypeOfRegistryBase root)
        {
            return ExistRegisterEntry(name, keyPath, root, RegistryView.Registry32);
        }

        public static bool ExistRegisterEntry(string name, string keyPath, HPDesignjetTypeOfRegistryBase root, RegistryView view)
        {
            return ReadRegisterEntry(name, keyPath, root, view) != null;
        }

        /// <summary>
        /// The key is not disposed here; the caller owns it and must close it, as
        /// CountRegistrySonKeys does with using.
        /// </summary>
        public static RegistryKey GetKeyRegister(string keyPath, HPDesignjetTypeOfRegistryBase root)
        {
            return Open(keyPath, root, RegistryView.Registry32);
        }

        public static bool ExistKeyRegister(string keyPath, RegistryView view, HPDesignjetTypeOfRegistryBase root)
        {
            using (RegistryKey key = Open(keyPath, root, view))
            {
                return key != null;
            }
        }

        public static bool CreateKeyRegister(string subKey, string parentPath, HPDesignjetTypeOfRegistryBase root)
        {
            try
            {
                // CreateSubKey creates any missing keys along the joined path, and the returned
                // key is closed at once.
                OpenBase(root, RegistryView.Registry32).CreateSubKey(parentPath + @"\" + subKey).Close();
                return true;
            }
            catch (Exception e) when (e is ArgumentException || e is UnauthorizedAccessException || e is IOException || e is System.Security.SecurityException)
            {
                return false;
            }
        }

        public static bool DeleteKeyTreeRegister(string subKey, string parentPath, HPDesignjetTypeOfRegistryBase root)
        {
            try
            {
                using (RegistryKey parent = OpenBase(root, RegistryView.Registry32).OpenSubKey(parentPath, true))
                {
                    // A missing parent returns false without throwing. A missing subKey makes
                    // DeleteSubKeyTree throw ArgumentException, which the catch turns into false.
                    parent?.DeleteSubKeyTree(subKey);
                    return parent != null;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is UnauthorizedAccessException || e is IOException || e is System.Security.SecurityException)
            {
                return false;
            }
        }

        public static int CountRegistrySonKeys(string keyPath, HPDesignjetTypeOfRegistryBase root)
        {
            using (RegistryKey key = GetKeyRegister(keyPath, root))
            {
                // Counts only direct child keys, and a missing key counts as 0.
                return key == null ? 0 : key.SubKeyCount;
            }
        }

        /// <summary>
        /// Finds, in the machine's and then the user's hive, the subkey of parentPath whose value
        /// valueName equals valueData (ignoring case). Returns its path, or "" when none has it.
        /// </summary>
        public static string SearchRegistryEntryInAllSubkeys(string valueName, string valueData, string parentPath, RegistryView view, out HPDesignjetTypeOfRegistryBase root)
        {
            // The machine hive is searched first, so when both hives hold a match, the HKLM one
            // wins.
            foreach (HPDesignjetTypeOfRegistryBase hive in new[] { HPDesignjetTypeOfRegistryBase.HKLM, HPDesignjetTypeOfRegistryBase.HKCU })
            {
                using (RegistryKey parent = Open(parentPath, hive, view))
                {
                    // When the parent is missing there are no names to loop over, and the search
                    // moves on to the next hive.
                    foreach (string name in parent?.GetSubKeyNames() ?? new string[0])
                    {
                        using (RegistryKey key = parent.OpenSubKey(name))
                        {
                            // Non-string values become null through the as cast and never match.
                            // For example, valueData "HP Printer" matches a stored "hp printer".
                            if (key != null && string.Equals(key.GetValue(valueName) as string, valueData, StringComparison.OrdinalIgnoreCase))
                            {
                                root = hive;
                                return parentPath + @"\" + name;
                            }
                        }
                    }
                }
            }

            // An out parameter must be assigned on every path; callers should test the empty
            // result rather than root.
            root = HPDesignjetTypeOfRegistryBase.HKLM;
            return string.Empty;
        }

        private static RegistryKey OpenBase(HPDesignjetTypeOfRegistryBase root, RegistryView view)
        {
            // Only HKCU maps to CurrentUser; every other value, including all the aliases, maps to
            // LocalMachine.
            return RegistryKey.OpenBaseKey(root == HPDesignjetTypeOfRegistryBase.HKCU ? RegistryHive.CurrentUser : RegistryHive.LocalMachine, view);
        }

        private static RegistryKey Open(string keyPath, HPDesignjetTypeOfRegistryBase root, RegistryView view)
        {
            // Opens read-only, and a null or empty path gives null rather than the base key
            // itself.
            return string.IsNullOrEmpty(keyPath) ? null : OpenBase(root, view).OpenSubKey(keyPath);
        }
    }

    /// <summary>
    /// Version look-ups and comparison.
    /// </summary>
    public static class HPDesignjetVersion
    {
        /// <summary>
        /// True when the available version is newer than the installed one, or when only the
        /// available one is known.
        /// </summary>
        public static bool IsNewVersionAvailable(string installedVersion, string availableVersion)
        {
            Version available;
            Version installed;
            if (!Version.TryParse(availableVersion, out available))
            {
                // An available version that cannot be parsed never counts as new; for example,
                // ("1.0", "") gives false.
                return false;
            }

            // With installed "2.1.0" and available "2.10.0" the result is true, because Version
            // compares each part as a number. An unparsable installed version such as "" makes any
            // valid available version new.
            return !Version.TryParse(installedVersion, out installed) || available > installed;
        }

        public static string GetVersionFromRegistry(string valueName, string keyPath, HPDesignjetTypeOfRegistryBase root, RegistryView view)
        {
            // Non-string values are turned into text with ToString, and a missing value gives "".
            return HPDesignjetModifyRegistry.ReadRegisterEntry(valueName, keyPath, root, view)?.ToString() ?? string.Empty;
        }
    }

    /// <summary>
    /// The OS architecture as the configuration names it.
    /// </summary>
    public static class ArchitectureOS
    {
        public static string ArchitectureValue
        {
            // Reports "x64" whenever the OS is 64-bit, even when this process runs as 32-bit.
            get { return Is64Architecture() ? "x64" : "x86"; }
        }

        public static bool Is64Architecture()
        {
            return Environment.Is64BitOperatingSystem;
        }
    }

    public enum HPDesignjetDiskUnit
    {
        MegaBytes,
        GigaBytes,
    }

    /// <summary>
    /// Free space of the drive the downloads go to.
    /// </summary>
    public class HPDesignjetDiskSpace
    {
        public double GetFreeSpace(HPDesignjetDiskUnit unit)
        {
            // Measures the drive that holds the temp path, not the drive the program runs from.
            double bytes = new DriveInfo(Path.GetPathRoot(Path.GetTempPath())).AvailableFreeSpace;
            // Divides by 1024³ for gigabytes and by 1024² otherwise; for example, 5,368,709,120
            // free bytes give 5.0 GB or 5120 MB.
            return bytes / (unit == HPDesignjetDiskUnit.GigaBytes ? 1024.0 * 1024 * 1024 : 1024.0 * 1024);
        }
    }
}
