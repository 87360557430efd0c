/*
 * Reads Name=Value arguments, writes each value into the matching CustomSettings property by
 * reflection, saves only when at least one argument was given, and then prints all four settings,
 * so a run with no arguments just shows the current values.
 */
using System;
using System.Reflection;

namespace DatabaseUpdater.Settings.Example
{
    public static class Program
    {
        public static void Main(string[] arguments)
        {
            log4net.Config.BasicConfigurator.Configure();
            CustomSettings settings = CustomSettings.Instance;

            foreach (string argument in arguments)
            {
                // The limit of two keeps any later '=' in the value, so ServerName=a=b sets
                // ServerName to a=b.
                string[] nameAndValue = argument.Split('=', 2);
                PropertyInfo property = typeof(CustomSettings).GetProperty(nameAndValue[0]);
                if (nameAndValue.Length < 2 || property == null || !property.CanWrite)
                {
                    Console.Error.WriteLine("Each argument is Name=Value, Name one of BackupPath, DatabaseName, ServerName, LocalDBServerName: " + argument);
                    // Exiting here comes before Save, so values from earlier valid arguments are
                    // not stored.
                    Environment.Exit(1);
                }
                property.SetValue(settings, nameAndValue[1]);
            }

            if (arguments.Length > 0)
            {
                settings.Save();
            }

            Console.WriteLine("BackupPath=" + settings.BackupPath);
            Console.WriteLine("DatabaseName=" + settings.DatabaseName);
            Console.WriteLine("ServerName=" + settings.ServerName);
            Console.WriteLine("LocalDBServerName=" + settings.LocalDBServerName);
        }
    }
}
