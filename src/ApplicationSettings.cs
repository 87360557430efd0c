/*
 * Holds named settings in a Hashtable and shows them to XmlSerializer as an array of
 * DictionaryEntry, since the table itself is marked to be ignored; the array getter copies the
 * table out and the setter rebuilds it.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace DatabaseUpdater.Settings
{
    public class ApplicationSettings
    {
        #region fields

        private Hashtable currentSettings = new Hashtable();
        #endregion

        #region constructors

        public ApplicationSettings()
        {
        }

        public ApplicationSettings(Hashtable settings)
        {
            // The caller's table is kept by reference, not copied.
            currentSettings = settings;
        }
        #endregion

        #region properties

        [XmlIgnore]
        public Hashtable CurrentSettings
        {
            get
            {
                return currentSettings;
            }
        }

        public DictionaryEntry[] Settings
        {
            get
            {
                DictionaryEntry[] entries = new DictionaryEntry[currentSettings.Count];
                currentSettings.CopyTo(entries, 0);
                return entries;
            }
            set
            {
                currentSettings = new Hashtable();
                foreach (DictionaryEntry entry in value)
                {
                    // Add throws on a repeated key, so an array with a duplicate name fails.
                    currentSettings.Add(entry.Key, entry.Value);
                }
            }
        }
        #endregion
    }
}
