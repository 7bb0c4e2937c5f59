using System;
using System.IO;
using System.Xml.Serialization;
using Com.Hp.Selroria.Briberix.NorneLix.Utils;
using Xunit;

namespace Net48Tests.NorneLix
{
    /// <summary>
    /// Theme and Skin read their files with XmlSerializer into ThemeConfig / SkinConfig. Theme and
    /// Skin themselves hold WPF resource dictionaries, which Mono cannot load, so the files are read
    /// here the way those classes read them.
    /// </summary>
    public class ConfigTests
    {
        private static T Read<T>(string xml)
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, xml);
                using (var reader = new StreamReader(path))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ThemeFileIsReadWithDependencies()
        {
            var config = Read<ThemeConfig>(
                "<?xml version=\"1.0\"?><ThemeConfig><AssemblyFileName>LorreVio.Theme.dll</AssemblyFileName><Description>d</Description>" +
                "<EntryPoint>Theme.xaml</EntryPoint><InterfaceFileName>Interface.xaml</InterfaceFileName><Name>LorreVio.Theme</Name>" +
                "<VersionNumber>1.2.0.0</VersionNumber><Dependencies><Dependency>LorreVio.Base.Skin</Dependency><Dependency>LorreVio.HPe.Skin</Dependency></Dependencies></ThemeConfig>");

            Assert.Equal("LorreVio.Theme.dll", config.AssemblyFileName);
            Assert.Equal("Theme.xaml", config.EntryPoint);
            Assert.Equal("Interface.xaml", config.InterfaceFileName);
            Assert.Equal("LorreVio.Theme", config.Name);
            Assert.Equal(new Version(1, 2, 0, 0), new Version(config.VersionNumber));
            Assert.Equal(new[] { "LorreVio.Base.Skin", "LorreVio.HPe.Skin" }, config.Dependencies);
        }

        [Fact]
        public void SkinFileIsReadWithDependencies()
        {
            var config = Read<SkinConfig>(
                "<SkinConfig><AssemblyFileName>LorreVio.HPe.Skin.dll</AssemblyFileName><EntryPoint>Skin.xaml</EntryPoint>" +
                "<Name>LorreVio.HPe.Skin</Name><VersionNumber>2.0</VersionNumber><Dependencies><Dependency>Base.skin.cfg</Dependency></Dependencies></SkinConfig>");

            Assert.Equal("LorreVio.HPe.Skin.dll", config.AssemblyFileName);
            Assert.Equal("Skin.xaml", config.EntryPoint);
            Assert.Equal("LorreVio.HPe.Skin", config.Name);
            Assert.Equal("2.0", config.VersionNumber);
            Assert.Equal(new[] { "Base.skin.cfg" }, config.Dependencies);
        }

        [Fact]
        public void SkinsFolderGivenAsValidPathIsAccepted()
        {
            // The constructor hands the library's own folder, a valid path, to AddSkinsFolder. Under
            // Mono the folder scan then stops at the WPF-backed Skin type (TypeLoadException); only
            // the path check before it is checked here. On Windows the scan runs and nothing throws.
            Exception exception = Record.Exception(() => new SkinManager());
            Assert.False(exception is ArgumentException, exception?.ToString());
            Assert.True(exception == null || exception is TypeLoadException, exception?.ToString());
        }
    }
}
