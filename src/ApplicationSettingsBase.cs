/*
 * Gives subclasses a settings store backed by one ApplicationSettingsManager, made from the folder
 * and file name at construction, and passes Save, GetSetting and UpdateSetting straight to it.
 */
using System;

namespace DatabaseUpdater.Settings
{
    public abstract class ApplicationSettingsBase
    {
        #region fields

        private ApplicationSettingsManager applicationSettingsManager;
        #endregion

        #region constructors

        protected ApplicationSettingsBase(string filePath, string fileName)
        {
            applicationSettingsManager = new ApplicationSettingsManager(filePath, fileName);
        }
        #endregion

        #region methods

        public void Save()
        {
            applicationSettingsManager.Save();
        }

        protected object GetSetting(string settingName)
        {
            return applicationSettingsManager.GetSetting(settingName);
        }

        protected void UpdateSetting(string settingName, object value)
        {
            applicationSettingsManager.UpdateSetting(settingName, value);
        }

        protected string ExtractPropertyName(string methodName)
        {
            // Keeps the text after the first underscore, so set_ServerName gives ServerName; with
            // no underscore IndexOf gives -1, so the whole name comes back.
            return methodName.Substring(methodName.IndexOf('_') + 1);
        }
        #endregion
    }
}
