// Replacement for the ODBC manager classes whose enum ODBC_DRIVERS stands beside this file:
// only what ODBCDSNPopupViewModel calls, reading system DSNs from the Windows registry.
using Microsoft.Win32;

namespace ODBCMngr
{
    /// <summary>
    /// One system DSN: its name and the driver named for it under "ODBC Data Sources".
    /// </summary>
    public class ODBCDSN
    {
        private readonly string _driverName;

        public ODBCDSN(string name, string driverName)
        {
            Name = name;
            _driverName = driverName;
        }

        public string Name { get; private set; }

        public string GetDSNDriverName()
        {
            return _driverName;
        }
    }

    /// <summary>
    /// Reads system DSNs from HKLM\SOFTWARE\ODBC\ODBC.INI.
    /// </summary>
    public static class ODBCManager
    {
        private const string DataSourcesKey = @"SOFTWARE\ODBC\ODBC.INI\ODBC Data Sources";

        /// <summary>
        /// The system DSN of that name, or null when none is defined.
        /// </summary>
        public static ODBCDSN GetSystemDSN(string name)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(DataSourcesKey))
            {
                var driver = key == null ? null : key.GetValue(name) as string;
                return driver == null ? null : new ODBCDSN(name, driver);
            }
        }
    }
}
