/*
 * Tests ApplicationSettingsManager against a fresh random folder under the temp path: replacing
 * and reading values in memory, saving and reloading through a second manager, and loading a file
 * that is not XML. Dispose removes the folder and everything in it after each test.
 */
using System;
using System.IO;
using Xunit;

namespace DatabaseUpdater.Settings.Tests
{
    public class ApplicationSettingsManagerTests : IDisposable
    {
        #region fields

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder, which need
        /// not exist yet.
        /// </summary>
        private string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        #endregion

        #region tests

        [Fact]
        public void UpdateSettingAddsAndReplacesAndGetSettingGivesNullForANameNeverSet()
        {
            ApplicationSettingsManager manager = new ApplicationSettingsManager(folder, "settings.xml");

            manager.UpdateSetting("Name", "first");
            manager.UpdateSetting("Name", "second");

            Assert.Equal("second", manager.GetSetting("Name"));
            Assert.Null(manager.GetSetting("NeverSet"));
        }

        [Fact]
        public void SaveCreatesTheFolderAndANewManagerLoadsEveryValueWithItsType()
        {
            ApplicationSettingsManager manager = new ApplicationSettingsManager(folder, "settings.xml");
            manager.UpdateSetting("Text", "value");
            manager.UpdateSetting("Number", 42);
            manager.Save();

            ApplicationSettingsManager loaded = new ApplicationSettingsManager(folder, "settings.xml");

            Assert.Equal("value", loaded.GetSetting("Text"));
            // IsType checks that the loaded value is still an int, not a string read back from
            // XML.
            Assert.Equal(42, Assert.IsType<int>(loaded.GetSetting("Number")));
        }

        [Fact]
        public void AFileThatIsNotXmlGivesAManagerWithNoSettings()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "settings.xml"), "not xml");

            ApplicationSettingsManager manager = new ApplicationSettingsManager(folder, "settings.xml");

            // An unreadable file is expected to give an empty store rather than an exception.
            Assert.Null(manager.GetSetting("Text"));
        }
        #endregion

        public void Dispose()
        {
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
