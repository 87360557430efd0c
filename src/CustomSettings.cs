/*
 * Exposes four string settings (backup path, database name, server name and LocalDB server name)
 * through one lazily created shared instance whose storage is an XML file under the common
 * application data folder. Each getter asks the base class for a value keyed by a name derived
 * from the accessor. When nothing usable comes back, it falls back to a default built in the
 * constructor. Each setter hands its value to the base class the same way.
 */
using System;
using System.IO;
using System.Reflection;

namespace DatabaseUpdater.Settings
{
    internal class CustomSettings : ApplicationSettingsBase
    {
        #region Fields

        /// <summary>
        /// Stays null until Instance is first read, then holds the one shared object.
        /// </summary>
        private static CustomSettings customSettings;

        private string defaultBackupPath;
        private string defaultDatabaseName;
        private string defaultServerName;
        private string defaultLocalDBServerName;
        #endregion

        #region Properties

        /// <summary>
        /// Private, so instances come only through Instance; the defaults assigned here are what
        /// the getters return when no stored string exists.
        /// </summary>
        private CustomSettings(string filepath, string filename) : base(filepath, filename) 
        {
            defaultBackupPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Draberen\ChromaZona\Database\Backup\");
            defaultDatabaseName = "ChromaZona";
            defaultServerName = "(local)";
            defaultLocalDBServerName = @"(localdb)\MSSQLLocalDB";
        }

        public static CustomSettings Instance
        {
            get
            {
                if (customSettings == null)
                {
                    // Every setting read or written goes through this single folder and file name
                    // passed to the base class.
                    customSettings = new CustomSettings(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Altevan\DatabaseUpdater\Settings\"),
                                                        "ChromaZonaSettings.xml");
                }

                return customSettings;
            }
        }

        public string BackupPath
        {
            get
            {
                // GetCurrentMethod().Name here is the accessor name, for example get_BackupPath,
                // so renaming the property changes which stored entry is read.
                string propertyName = ExtractPropertyName(MethodInfo.GetCurrentMethod().Name);
                var settingValue = GetSetting(propertyName);
                // A missing entry and one holding a non-string value both yield the default.
                if (settingValue != null && settingValue is string)
                {
                    return (string)settingValue;
                }
                return defaultBackupPath;
            }
            set
            {
                // Here the name is set_BackupPath, so a written value is read back only if
                // ExtractPropertyName maps both accessor names to the same key.
                string propertyName = ExtractPropertyName(MethodInfo.GetCurrentMethod().Name);
                UpdateSetting(propertyName, value);
            }
        }

        public string DatabaseName
		{
            get
            {
                string propertyName = ExtractPropertyName(MethodInfo.GetCurrentMethod().Name);
                var settingValue = GetSetting(propertyName);
                if (settingValue != null && settingValue is string)
                {
                    return (string)settingValue;
                }
                return defaultDatabaseName;
            }
            set
            {
                string propertyName = ExtractPropertyName(MethodInfo.GetCurrentMethod().Name);
                UpdateSetting(propertyName, value);
            }
		}
        public string ServerName
        {
            get
            {
                string propertyName = ExtractPropertyName(MethodInfo.GetCurrentMethod().Name);
                var settingValue = GetSetting(propertyName);
                if (settingValue != null && settingValue is string)
                {
                    return (string)settingValue;
                }
                return defaultServerName;
            }
            set
            {
                string propertyName = ExtractPropertyName(MethodInfo.GetCurrentMethod().Name);
                UpdateSetting(propertyName, value);
            }
        }

        public string LocalDBServerName
        {
            get
            {
                string propertyName = ExtractPropertyName(MethodInfo.GetCurrentMethod().Name);
                var settingValue = GetSetting(propertyName);
                if (settingValue != null && settingValue is string)
                {
                    return (string)settingValue;
                }
                // With nothing stored, this returns the LocalDB instance name set in the
                // constructor.
                return defaultLocalDBServerName;
            }
            set
            {
                string propertyName = ExtractPropertyName(MethodInfo.GetCurrentMethod().Name);
                UpdateSetting(propertyName, value);
            }
        }
        #endregion
    }
}
