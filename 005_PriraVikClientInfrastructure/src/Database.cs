/*
 * Sets up the client's database connection settings in one of two ways. Install copies a SQL
 * Server Compact file into the database folder and saves compact settings once. InstallSQLLocalDB
 * starts a LocalDB instance, creates a database in it, saves SqlClient settings and writes
 * schema-update flag files for enabled modules. Both methods load the global DatabaseConnection
 * settings, assign values by key and save them back at the same level. Because InstallSQLLocalDB
 * saves a non-compact provider, a later Install call does nothing.
 */
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;

namespace PriraVik.Client.Infrastructure
{
    public static class Database
    {
        public const string DatabaseName = "PriraVikClient.sdf";
        /// <summary>
        /// Second compact file name, used only when the shared Databases folder lacks DatabaseName.
        /// </summary>
        public const string DatabaseName2 = "ToolboxCE.sdf";

        public const string LocalDBName = "PriraVikLocalDB";

        public const string NewNameStarting = "Toolbox_";

        #region "CrApItOn"

        /// <summary>
        /// Install passes this text through StringEncryptionHelper.DecodeEncodedText and stores the
        /// result under the 72CF8CCB key.
        /// </summary>
        const string ce = "ENCODED_SQLCE_PASSWORD_PLACEHOLDER";

        #endregion

        /// <summary>
        /// Runs the compact path only when the provider setting is the SQL CE provider or empty.
        /// Connection settings are written only if no file path is saved yet, so later runs copy a
        /// fresh file but leave the saved path and its file alone.
        /// </summary>
        public static void Install()
        {
            string executablePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

            DatabaseConnection connectionInfo = new DatabaseConnection(null, null);
            connectionInfo.Load(SettingsImplementationLevel.Global, "");

            string SharedPath = Paths.CoreLibraryPath + "Databases";

            // InstallSQLLocalDB sets this provider to System.Data.SqlClient, which makes this
            // method skip all its work on later runs.
            var v = connectionInfo.GetSettingItem("2DA37FF6-6608-4CB0-86EB-9C69FAD16541").Value;

            if (v == "System.Data.SqlServerCe.4.0" || v == "")
            {
                //snag copy of SQL CE database
                string SQL_CE_File = executablePath + "\\" + DatabaseName;
                string SQL_CE_File_2 = executablePath + "\\" + DatabaseName2;

                string Source = "";

                // Source order is the shared folder with DatabaseName, then the shared folder with
                // DatabaseName2, else DatabaseName beside the entry assembly; if none exists,
                // File.Copy below throws.
                if (File.Exists(SharedPath + "\\" + DatabaseName))
                {
                    SQL_CE_File = SharedPath + "\\" + DatabaseName;
                }
                else if (File.Exists(SharedPath + "\\" + DatabaseName2))
                {
                    SQL_CE_File = SharedPath + "\\" + DatabaseName2;
                }

                // MMddyyyy gives one name per calendar day, so repeated runs on the same day
                // target the same file and runs on different days produce separate files.
                string NewSQLDatabaseName = Paths.DatabasePath + "\\" + Database.NewNameStarting + DateTime.Now.ToString("MMddyyyy") + ".sdf";

                // Each settings item is reached through FirstOrDefault(...).Value, so a missing
                // key dereferences null and throws; the FilePath key must exist here. An empty or
                // whitespace value marks a first install.
                string existingPath = connectionInfo.Values.FirstOrDefault(k => k.Key == "FilePath-0EAE-4019-9472-E7B6A204C1FA").Value;

                // File.Copy without overwrite throws if the target exists, so the same-day file is
                // deleted first, unless the saved settings already point to it.
                if (!string.Equals(existingPath, NewSQLDatabaseName, StringComparison.OrdinalIgnoreCase))
                {
                    if (File.Exists(NewSQLDatabaseName)) File.Delete(NewSQLDatabaseName); 

                    File.Copy(SQL_CE_File, NewSQLDatabaseName);
                }

                Console.WriteLine("Copied SQL Compact database to: " + NewSQLDatabaseName);

                FileIOSecurity.AdjustReadWriteFile(NewSQLDatabaseName);

                if (existingPath == null || existingPath.Trim() == "")
                {
                    if (!(File.Exists(SQL_CE_File))) { throw new Exception("Unable to copy new SQL CE into place"); }

                    // Sets a file-based compact connection: decoded text under the 72CF8CCB key,
                    // the new file path, empty server fields, and false for every security, MARS
                    // and LocalDB flag.
                    connectionInfo.Values.FirstOrDefault(k => k.Key == "72CF8CCB-0EAE-4019-9472-E7B6A204C1FA").Value = Services.StringEncryptionHelper.DecodeEncodedText(ce);
                    connectionInfo.Values.FirstOrDefault(k => k.Key == "UserName-0EAE-4019-9472-E7B6A204C1FA").Value = "";
                    connectionInfo.Values.FirstOrDefault(k => k.Key == "FilePath-0EAE-4019-9472-E7B6A204C1FA").Value = NewSQLDatabaseName;
                    connectionInfo.Values.FirstOrDefault(k => k.Key == "DatabaseName-39-AEAA-D16617F2134C").Value = "";
                    connectionInfo.Values.FirstOrDefault(k => k.Key == "DatabaseSourceName-9472-E7B6A204C1FA").Value = "";
                    connectionInfo.Values.FirstOrDefault(k => k.Key == "Port-4CB0-86EB-9C69FAD16541").Value = "";
                    connectionInfo.Values.FirstOrDefault(k => k.Key == "NetworkLibrary-D16617F2134C").Value = "";
                    connectionInfo.Values.FirstOrDefault(k => k.Key == "ADL-4CB0-86EB-9C69FAD16541").Value = "";
                    connectionInfo.Values.FirstOrDefault(k => k.Key == "IntegratedSecurity-0EAE-4019-9472-E7B6A204C1FA").Value = "false";
                    connectionInfo.Values.FirstOrDefault(k => k.Key == "TrustedConnection-D16617F2134C").Value = "false";
                    connectionInfo.Values.FirstOrDefault(k => k.Key == "MARS-AEAA-D16617F2134C").Value = "false";
                    connectionInfo.Values.FirstOrDefault(k => k.Key == "LocalDB-AEAA-D16617F2134C").Value = "false";
                    connectionInfo.Values.FirstOrDefault(k => k.Key == "InitialCatalog-86EB-9C69FAD16").Value = "";
                    // If any key above is missing, the null dereference throws before Save is
                    // reached.
                    connectionInfo.Save(SettingsImplementationLevel.Global, "");

                    Console.WriteLine("Installed connection: ");
                }
            }
        }

        /// <summary>
        /// Looks for the SQL Server Tools\Binn folder from version folder 170 downwards and returns
        /// the first that exists, or an empty string. Example: with only the 130 folder present,
        /// 170, 160, 150 and 140 are tried and the 130 path is returned; if none exists, the loop
        /// stops after building the 100 path, the last candidate checked.
        /// </summary>
        public static string LocalDBServerPath
        {
            get
            {
                int minversion = 17;

                string root = @"C:\Program Files\Microsoft SQL Server\";
                string path1 = @"\Tools\Binn\";

                string test = root + minversion.ToString() + "0" + path1;

                while (minversion > 10 && !Directory.Exists(test))
                {
                    minversion--;
                    test = root + minversion.ToString() + "0" + path1; 
                }

                if (Directory.Exists(test)) return test;

                return "";
            }
        }

        /// <summary>
        /// Writes and runs a batch file that creates and starts the PriraVikToolbox LocalDB instance.
        /// All failures are swallowed, so callers cannot tell whether the instance started.
        /// </summary>
        public static void  StartLocalDBServer()
        {
            try
            {

                string path = LocalDBServerPath;

                try
                {
                    // Records the resolved folder in the logging path; a failure here is ignored
                    // and does not stop the start.
                    string DirFile = Paths.LoggingPath + "\\LocalDBDirectory.txt";
                    if (File.Exists(DirFile)) File.Delete(DirFile);

                    string s = "Working Directory: " + path;
                    File.WriteAllText(DirFile, s);
                }
                catch (Exception) { }

                string bat = "";

                if (path != null && path.Trim() != "")
                {
                    bat += "C:" + Environment.NewLine;
                    // Substring(2) drops the C: prefix that every path from LocalDBServerPath
                    // carries, since the previous line already switched to that drive.
                    bat += "CD" + path.Substring(2) + Environment.NewLine;
                }

                // The instance name must match the server name InstallSQLLocalDB connects to.
                bat += "SqlLocalDB create \"PriraVikToolbox\"" + Environment.NewLine;
                bat += "SqlLocalDB start \"PriraVikToolbox\"" + Environment.NewLine;

                string BatFile = Paths.CoreLibraryPath + "StartLocalDB.bat";

                try
                {
                    // The batch is rewritten on every call; if deleting or writing fails, the
                    // error is ignored and Process.Start still runs whatever file exists, or
                    // throws into the outer catch if none does.
                    if (File.Exists(BatFile))
                    {
                        File.Delete(BatFile);
                    }

                    File.WriteAllText(BatFile, bat);
                    FileIOSecurity.AdjustReadWriteFile(BatFile);
                }
                catch (Exception)
                {
                }

                System.Diagnostics.Process process = new System.Diagnostics.Process();

                process.StartInfo.FileName = BatFile;

                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

                process.Start();

                // Blocks until the batch exits, so InstallSQLLocalDB connects only after the
                // create and start commands have finished.
                process.WaitForExit();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mirror of StartLocalDBServer that stops the PriraVikToolbox instance; errors are swallowed
        /// in the same way.
        /// </summary>
        public static void StopLocalDBServer()
        {
            try
            {
                string path = LocalDBServerPath;

                string bat = "";

                if (path != null && path.Trim() != "")
                {
                    bat += "C:" + Environment.NewLine;
                    bat += "CD" + path.Substring(2) + Environment.NewLine;
                }

                bat += "SqlLocalDB stop \"PriraVikToolbox\"" + Environment.NewLine;

                string BatFile = Paths.CoreLibraryPath + "StopLocalDB.bat";

                try
                {
                    if (File.Exists(BatFile))
                    {
                        File.Delete(BatFile);
                    }

                    File.WriteAllText(BatFile, bat); 
                    FileIOSecurity.AdjustReadWriteFile(BatFile);
                }
                catch(Exception)
                {
                }

                System.Diagnostics.Process process = new System.Diagnostics.Process();

                process.StartInfo.FileName = BatFile;

                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

                process.Start();

                process.WaitForExit();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Names the database Name, or PriraVikAutomationToolbox when Name is blank. Any failure,
        /// including a null Name at the Trim call, is rethrown wrapped with a message prefix and
        /// the original as inner exception.
        /// </summary>
        public static void InstallSQLLocalDB(string Name)
        {
            // Must run first so the server in the connection string below is running; its own
            // failures are swallowed, so a missing instance shows up as the Open failure.
            StartLocalDBServer();

            string executablePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            DatabaseConnection connectionInfo = new DatabaseConnection(null, null);
            connectionInfo.Load(SettingsImplementationLevel.Global, "");

            // Minute precision in the file name, e.g. ...PriraVikLocalDB202403151430.mdf, so files
            // from separate installs do not collide unless they run within the same minute.
            string dt = DateTime.Now.ToString("yyyyMMddHHmm");

            // Base path shared by the data and log files; .mdf and .ldf are appended in the SQL,
            // and .mdf again in the saved FilePath.
            string Filename = Paths.DatabasePath + LocalDBName + dt;

            try
            {
                string n = Name;

                if (n.Trim() == "") n = "PriraVikAutomationToolbox";

                var conn = new SqlConnection("server=(localdb)\\PriraVikToolbox");

                using (conn)
                {
                    conn.Open();

                    // Doubling ] keeps the name inside the bracketed identifier and doubling '
                    // keeps the path inside the string literal, e.g. a]b becomes [a]]b] and x'y
                    // becomes 'x''y.mdf'.
                    string quotedName = n.Replace("]", "]]");
                    string quotedFile = Filename.Replace("'", "''");

                    string sql = "CREATE DATABASE [" + quotedName + "] ON PRIMARY (NAME=PriraVik_Toolbox_Data, FILENAME = '" + quotedFile + ".mdf') LOG ON (  NAME=PriraVik_Toolbox_LOG, FILENAME = '" + quotedFile + ".ldf')";

                    SqlCommand command = new SqlCommand(sql, conn);

                    command.ExecuteNonQuery();

                    command.Dispose();
                }

                // Saved only after CREATE DATABASE succeeds, so a failed create never reaches
                // Save. Integrated security, trusted connection and LocalDB become true, and
                // DatabaseName holds the created name.
                connectionInfo.Values.FirstOrDefault(k => k.Key == "2DA37FF6-6608-4CB0-86EB-9C69FAD16541").Value = "System.Data.SqlClient";
                connectionInfo.Values.FirstOrDefault(k => k.Key == "72CF8CCB-0EAE-4019-9472-E7B6A204C1FA").Value = "";
                connectionInfo.Values.FirstOrDefault(k => k.Key == "UserName-0EAE-4019-9472-E7B6A204C1FA").Value = "";
                connectionInfo.Values.FirstOrDefault(k => k.Key == "FilePath-0EAE-4019-9472-E7B6A204C1FA").Value = Filename + ".mdf";
                connectionInfo.Values.FirstOrDefault(k => k.Key == "DatabaseName-39-AEAA-D16617F2134C").Value = n;
                connectionInfo.Values.FirstOrDefault(k => k.Key == "DatabaseSourceName-9472-E7B6A204C1FA").Value = "";
                connectionInfo.Values.FirstOrDefault(k => k.Key == "Port-4CB0-86EB-9C69FAD16541").Value = "";
                connectionInfo.Values.FirstOrDefault(k => k.Key == "NetworkLibrary-D16617F2134C").Value = "";
                connectionInfo.Values.FirstOrDefault(k => k.Key == "ADL-4CB0-86EB-9C69FAD16541").Value = "";
                connectionInfo.Values.FirstOrDefault(k => k.Key == "IntegratedSecurity-0EAE-4019-9472-E7B6A204C1FA").Value = "true";
                connectionInfo.Values.FirstOrDefault(k => k.Key == "TrustedConnection-D16617F2134C").Value = "true";
                connectionInfo.Values.FirstOrDefault(k => k.Key == "MARS-AEAA-D16617F2134C").Value = "false";
                connectionInfo.Values.FirstOrDefault(k => k.Key == "LocalDB-AEAA-D16617F2134C").Value = "true";
                connectionInfo.Values.FirstOrDefault(k => k.Key == "InitialCatalog-86EB-9C69FAD16").Value = "";
                connectionInfo.Save(SettingsImplementationLevel.Global, "");

                // Runs after the settings are saved; its failures are swallowed and do not undo
                // the install.
                WriteSchemaUpdateFlags();

                Console.WriteLine("Installed connection: ");
            }
            catch (Exception e)
            {
                var ex = new Exception("Error creating Local DB Database.\n" + e.Message, e);
                throw ex;
            }
        }

        /// <summary>
        /// Creates one flag file per enabled module, all sharing one timestamp. Example:
        /// AssemblyName Foo.Bar.dll yields timestamp_Foo.Bar_SchemaUpdate.CFG containing Foo.Bar.
        /// An AssemblyName without a dot makes Substring throw, and the catch then silently skips
        /// all remaining modules.
        /// </summary>
        public static void WriteSchemaUpdateFlags()
        {
            try
            {

                PriraVik.Client.Infrastructure.Modules.ModuleCatalog catalog = new Modules.ModuleCatalog();
                catalog.Load();

                // hh is 12-hour time and fffff gives five fractional-second digits.
                string f = DateTime.Now.ToString("MMddyyyyhhmmssfffff");

                foreach (var module in catalog.Modules)
                {
                    if (module.Enabled)
                    {
                        string AssemblyClass = module.AssemblyName.Substring(0, module.AssemblyName.LastIndexOf("."));

                        string f2 = Paths.DatabaseSchemaUpdateFlagPath + f + "_" + AssemblyClass + "_SchemaUpdate.CFG";

                        // An existing file with the same name is left unchanged.
                        if (!File.Exists(f2))
                        {
                            File.WriteAllText(f2, AssemblyClass);
                            FileIOSecurity.AdjustReadWriteFile(f2);
                        }
                    }
                }
            }
            catch (Exception) { }
        }
    }
}
