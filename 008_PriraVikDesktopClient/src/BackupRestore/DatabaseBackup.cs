/*
 * Holds the connection settings used by backup and restore in a serializable object.
 * InjectionIndex is the only number; every other member is a string. The constructor gives each
 * member a starting value.
 */
using System;

namespace PriraVik.Desktop.Client.BackupRestore
{
    [Serializable]
    public class DatabaseBackup
    {
        public int InjectionIndex{ get; set; }

        public string ProviderName { get; set; }

        public string Password { get; set; }

        public string UserName { get; set; }

        public string DatabasePath { get; set; }

        public string DatabaseName { get; set; }

        public string DataSourceName { get; set; }

        public string Port { get; set; }

        public string NetworkLibrary { get; set; }

        public string AdditionalParameters { get; set; }

        public string InitialCatalog { get; set; }
        public string IntegratedSecurity { get; set; }
        public string TrustedConnection { get; set; }
        public string Mars { get; set; }
        public string LocalDB { get; set; }

        public DatabaseBackup()
        {
            // InjectionIndex starts at -15 and Password starts at a fixed non-empty value. Every
            // other string starts empty rather than null, so code reading a fresh instance gets ""
            // instead of a null reference.
            InjectionIndex = -15;
            ProviderName = "";
            Password = "YouCatchACat";
            UserName = "";
            DatabasePath = "";
            DatabaseName = "";
            DataSourceName = "";
            Port = "";
            NetworkLibrary = "";
            AdditionalParameters = "";
            InitialCatalog = "";
            IntegratedSecurity = "";
            TrustedConnection = "";
            Mars = "";
            LocalDB = "";
        }
    }
}
