/*
 * Holds the program's user settings as typed properties over the string-keyed indexer of
 * ApplicationSettingsBase. Each property's attributes make it per user and give its default as
 * text, which the settings base converts to the property's type the first time the value is read.
 * One shared instance serves the whole program.
 */
namespace SolmeVan.Properties
{
    /// <summary>
    /// The program's user settings, kept by the .NET settings provider in the user's profile.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from several threads are
        /// serialized. Every caller goes through Default, so a value set in one place is seen
        /// everywhere.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string CompanyName
        {
            // The key must match the property name exactly, or the indexer finds no such setting.
            get { return (string)this["CompanyName"]; }
            set { this["CompanyName"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0")]
        public int LicenseID
        {
            // The indexer returns object, so the cast relies on the stored value already being an
            // int, such as the default "0" converted to 0.
            get { return (int)this["LicenseID"]; }
            set { this["LicenseID"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool DemoMode
        {
            get { return (bool)this["DemoMode"]; }
            set { this["DemoMode"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string StartUpDefaultPath
        {
            get { return (string)this["StartUpDefaultPath"]; }
            set { this["StartUpDefaultPath"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0")]
        public int StartUpDisplayMode
        {
            get { return (int)this["StartUpDisplayMode"]; }
            set { this["StartUpDisplayMode"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool StartUpShowPreview
        {
            get { return (bool)this["StartUpShowPreview"]; }
            set { this["StartUpShowPreview"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool StartUpShowDefaultProblems
        {
            get { return (bool)this["StartUpShowDefaultProblems"]; }
            set { this["StartUpShowDefaultProblems"] = value; }
        }
    }
}
