using System;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Utilities;
using Com.Hp.Evraria.Briberix.Ins.Model.AppSettings;
using Microsoft.Win32;
using Xunit;

namespace Net48Tests.Installer
{
    // The installer's start as the tests need it: the shipped configuration and a string locator that answers each
    // key with itself. Servers: the software catalog and download stand-in that .ci/run serves on 127.0.0.1:18460,
    // and the ICC helper's PaperManagement stand-in on 127.0.0.1:8085 (the port 009 always calls).
    // The tests share the registry (Mono's stands in for Windows') and the configuration, so they run one at a time.
    [CollectionDefinition("Installer", DisableParallelization = true)]
    public class InstallerCollection
    {
        public const string Server = "http://127.0.0.1:18460";
        public const string ProductKey = @"SOFTWARE\HP\HP Large Format Installer\Products\T650 series";
        public const string Printers = @"SYSTEM\CurrentControlSet\Control\Print\Printers";

        private sealed class KeyLocator : ILiteralStringLocator
        {
            public string GetStringNames(string idValue) => idValue;
        }

        public static void Init()
        {
            ConfigManager.Load(AppDomain.CurrentDomain.BaseDirectory);
            ServiceLocator.Register<ILiteralStringLocator>(new KeyLocator());
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\HP", false);
            Registry.LocalMachine.DeleteSubKeyTree(Printers, false);
        }

        public static void Set(string keyPath, string name, string value)
        {
            HPDesignjetModifyRegistry.CreateRegisterEntry(name, value, keyPath, HPDesignjetTypeOfRegistryBase.HKLM, RegistryValueKind.String);
        }

        public static bool Exists(string keyPath)
        {
            return HPDesignjetModifyRegistry.ExistKeyRegister(keyPath, RegistryView.Registry32, HPDesignjetTypeOfRegistryBase.HKLM);
        }
    }
}
