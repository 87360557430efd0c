using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace DatabaseUpdater.Settings
{
   /// <summary>
   /// Holds all settings in one Hashtable keyed by name. It is filled from the XML file when
   /// constructed, and changes reach disk only when Save is called.
   /// </summary>
   public sealed class ApplicationSettingsManager 
   {
        #region fields

        private Hashtable settings = null;
        private string fullFilePath = String.Empty;
        private log4net.ILog LOG = log4net.LogManager.GetLogger(typeof (ApplicationSettingsManager));
        #endregion

        #region constructors

        public ApplicationSettingsManager(string filePath, string fileName)
        {
            // The folder is created here so that Save can create the file later without failing on
            // a missing directory.
            if (!Directory.Exists(filePath))
            {
                LOG.Info("The specified directory " + filePath + " to store the settings does not exist. Creating directory");
                Directory.CreateDirectory(filePath);
            }

            fullFilePath = Path.Combine(filePath, fileName);

            settings = Load();
        }
        #endregion

        #region methods

        public void Save()
        {
            FileStream fileStream = null;

            try
            {
                // The old file is removed before the new one is written, so a failure after this
                // point leaves no settings file on disk.
                if (File.Exists(fullFilePath))
                {
                    File.Delete(fullFilePath);
                }

                fileStream = new FileStream(fullFilePath, FileMode.Create, FileAccess.Write);

                ApplicationSettings applicationSettings = new ApplicationSettings(settings);

                using (XmlTextWriter xmlWriter = new XmlTextWriter(fileStream, Encoding.UTF8))
                {
                    xmlWriter.Formatting = Formatting.Indented;
                    xmlWriter.Indentation = 4;
                    xmlWriter.IndentChar = ' ';

                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(ApplicationSettings));
                    xmlSerializer.Serialize(xmlWriter, applicationSettings);
                }
            }
            catch (SerializationException exception)
            {
                LOG.Error(exception);
                // Only serialization errors are logged before being rethrown. I/O errors pass to
                // the caller unlogged.
                throw;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        public void UpdateSetting(string settingName, object value)
        {
            if (settings.ContainsKey(settingName))
            {
                settings[settingName] = value;
            }
            else
            {
                AddSetting(settingName, value);
            } 
        }

        /// <summary>
        /// Returns null both for an unknown name and for a name stored with a null value, and
        /// callers cannot tell the two apart.
        /// </summary>
        public object GetSetting(string settingName)
        {
            if (settings.ContainsKey(settingName))
            {
                foreach (DictionaryEntry item in settings)
                {
                    if (item.Key.Equals(settingName))
                    {
                        return item.Value;
                    }
                }
            }
            return null;
        }

        #endregion

        #region helper methods

        /// <summary>
        /// Every exception here, including the rethrown serialization error, is logged and
        /// swallowed. A missing or unreadable file therefore gives an empty table, and all settings
        /// fall back to their defaults.
        /// </summary>
        private Hashtable Load()
        {
            Hashtable table = new Hashtable();

            try
            {
                if (File.Exists(fullFilePath))
                {
                    var file = new FileStream(fullFilePath, FileMode.Open);

                    try
                    {
                        XmlSerializer deserializer = new XmlSerializer(typeof(ApplicationSettings));

                        ApplicationSettings appSetting = (ApplicationSettings)deserializer.Deserialize(file);

                        table = appSetting.CurrentSettings;
                    }
                    catch (SerializationException exception)
                    {
                        LOG.Error(exception);
                        throw;
                    }
                    finally
                    {
                        file.Close();
                    }
                }
            }
            catch (Exception exception)
            {
                LOG.Error(exception);
            }

            return table;
        }

        /// <summary>
        /// Hashtable.Add throws on a duplicate key, so this is only reached after ContainsKey has
        /// returned false.
        /// </summary>
        private void AddSetting(string settingName, object value)
        {
            settings.Add(settingName, value);
        }

        #endregion
    }
}
