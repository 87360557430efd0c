/*
 * Tests CustomSettings against its real file under the common application data folder, keeping the
 * file's bytes first and restoring them afterwards. A file is written that holds DatabaseName as
 * the number 7, then the test asserts that every property still gives its default, that a set
 * value reads back, and that Save writes it where a new manager finds it.
 */
using System;
using System.IO;
using Xunit;

namespace DatabaseUpdater.Settings.Tests
{
    public class CustomSettingsTests
    {
        // CustomSettings.Instance loads its file once a process: both of its jobs are tested here, in this order.
        [Fact]
        public void TypedSettingsGiveTheirDefaultsThenTheValueSetAndSaveKeepsIt()
        {
            string commonApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string folder = Path.Combine(commonApplicationData, @"Altevan\DatabaseUpdater\Settings\");
            string file = Path.Combine(folder, "ChromaZonaSettings.xml");
            // Null marks that no file existed, so the finally block leaves none behind.
            byte[] original = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try
            {
                Directory.CreateDirectory(folder);
                // File.Delete does not throw when the file is missing, so this works on a first
                // run.
                File.Delete(file);
                ApplicationSettingsManager writer = new ApplicationSettingsManager(folder, "ChromaZonaSettings.xml");
                writer.UpdateSetting("DatabaseName", 7);
                writer.Save();

                CustomSettings settings = CustomSettings.Instance;

                Assert.Equal(Path.Combine(commonApplicationData, @"Draberen\ChromaZona\Database\Backup\"), settings.BackupPath);
                Assert.Equal("ChromaZona", settings.DatabaseName);
                Assert.Equal("(local)", settings.ServerName);
                Assert.Equal(@"(localdb)\MSSQLLocalDB", settings.LocalDBServerName);

                settings.ServerName = "db01";
                Assert.Equal("db01", settings.ServerName);

                settings.Save();
                Assert.Equal("db01", new ApplicationSettingsManager(folder, "ChromaZonaSettings.xml").GetSetting("ServerName"));
            }
            finally
            {
                File.Delete(file);
                if (original != null)
                {
                    File.WriteAllBytes(file, original);
                }
            }
        }
    }
}
