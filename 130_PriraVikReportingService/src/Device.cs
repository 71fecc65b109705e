/*
 * Describes the machine reporting activity: its identifier, computer name, OS, shell and .NET
 * versions, last catalog update and the accounts with activity. The constructor fills the computer
 * name and OS version from the running environment, so each new instance reflects the current
 * machine.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.Reporting.Service
{
    public class Device
    {
		private string _UniqueID;
        private string _ComputerName;
        private string _OSVersion;
        private string _ShellVersion;
        private string _DotNetVersion;
        private string _LastCatalogUpdate;
        private List<AccountActivity> _Accounts;


        public string UniqueID { get { return _UniqueID; } set { _UniqueID = value; } }
        public string ComputerName { get { return _ComputerName; } set { _ComputerName = value; } }
        public string OSVersion { get { return _OSVersion; } set { _OSVersion = value; } }
        public string ShellVersion { get { return _ShellVersion; } set { _ShellVersion = value; } }
        public string DotNetVersion { get { return _DotNetVersion; } set { _DotNetVersion = value; } }
        public string LastCatalogUpdate { get { return _LastCatalogUpdate; } set { _LastCatalogUpdate = value; } }
        public List<AccountActivity> Accounts { get { return _Accounts; } set { _Accounts = value; } }

		public Device()
		{
            UniqueID = "";
            // Stored as a string, not a DateTime, so readers must parse it; it starts at
            // 01-01-1900 and the identifier and version strings start empty.
            LastCatalogUpdate = "01-01-1900";
            Accounts = new List<AccountActivity>();
            ComputerName = System.Environment.MachineName;
            OSVersion = System.Environment.OSVersion.VersionString;
            DotNetVersion = "";
            ShellVersion = "";
        }
    }

}
