/*
 * Runs the checks that gate WPF startup and collects their problems in one out string. The checks
 * cover data-root writability, the framework Release check, the machine-wide DbProviderFactories
 * section, Everyone's full control of the settings folder, and recording the launcher path.
 * Database problems also set the static dbError flag, which Program uses to offer continuing
 * anyway.
 */
using PriraVik.ProductLauncher.Library;
using System;
using System.Data.Common;
using System.IO;
using System.Security.Permissions;
using System.Windows;


namespace ToolboxLauncher
{
    [FileIOPermission(System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
    public static class PreChecks
    {
        /// <summary>
        /// Static and never reset here, so it keeps its value for the life of the process.
        /// </summary>
        public static bool dbError = false;

        public static void DoPreChecks(out string error)
        {
            Elevate.IsAdmin();
            error = "";
            string AppDataPath = Elevate.ApplicationDataPath;

            // A writability failure is only recorded; the remaining checks still run.
            error += Elevate.IsDirectoryWritable(AppDataPath, false) ? "" : "Insufficient rights for " + AppDataPath + "." + Environment.NewLine;

            // Only the literal "false" stops here. An exception message from the registry check
            // falls through, and the remaining checks run.
            string ReturnValue = DetectDotNetVersion.CheckForValidVersion();
            if (ReturnValue.ToUpper() != "TRUE" && ReturnValue.ToUpper() == "FALSE")
            {
                error += "PriraVik Toolbox cannot open at this time because the Microsoft .Net Framework version 4.8 or higher cannot be found on the system." + Environment.NewLine +
                    "Please contact your system administrator to correct this issue." + Environment.NewLine;
                error += "You can download the latest framework at https://dotnet.microsoft.com/download/dotnet-framework." + Environment.NewLine;
                return;
            }

            bool queryError = false;
            try
            {
                // GetFactoryClasses reads the DbProviderFactories configuration, and a malformed
                // section makes it throw, which triggers the repair offer.
                DbProviderFactories.GetFactoryClasses();
            }
            catch
            {
                queryError = true;
            }

            string repairError = "";
            if (queryError)
            {
                if (MessageBox.Show("There is an error In the machine.config file." + Environment.NewLine + "ToolBox Database functions will not work until it is repaired." + Environment.NewLine + Environment.NewLine + " Do you want to try and repair it?"
                    , "Question", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
                {
                    dbError = true;
                    error += "Error Querying DB Factories. Repair was not attempted.";
                    return;
                }

                // An empty repairError means the repair ran without error; dbError then stays
                // false and startup goes on normally.
                RepairDBFactory.RepairDbFactory(out repairError);
                if (repairError != "")
                {
                    dbError = true;
                    try
                    {
                        string fn = @"\PriraVik Client\InstallError.txt";
                        // The log goes to the client folder under the data root. If the log cannot
                        // be written, a combined message is added and the remaining checks are
                        // skipped.
                        File.WriteAllText(AppDataPath + fn, repairError);
                        error += repairError + Environment.NewLine;
                    }
                    catch (Exception)
                    {
                        error += "Unable to write log file." + Environment.NewLine + "There is a possible error in the machine.config file." + Environment.NewLine
                            + repairError + Environment.NewLine;
                        return;
                    }
                }
            }

            // confirm the user settings folder has write access for Everyone folder
            string sPath = PriraVik.Client.Infrastructure.Paths.SettingsPath;
            if (!Elevate.IsFullControl("S-1-1-0", sPath)) // S-1-1-0 is the well known SID for the "Everyone" user account.
            {
                try
                {
                    // Only a thrown exception is reported; after a successful adjustment the
                    // rights are not checked again.
                    PriraVik.Client.Infrastructure.FileIOSecurity.AdjustReadWriteFolder(sPath);
                }
                catch
                {
                    error += "The Everyone User (S-1-1-0) does not have full control rights to " + sPath + Environment.NewLine +
                        "Please contact your IT to give the required rights." + Environment.NewLine;
                }
            }

            try
            {
                // Any result other than exactly "true" is rethrown so its text ends up in the
                // message below.
                string sError = Elevate.WriteApplicationLauncherPath(AppDataPath);
                if (sError != "true")
                {
                    throw new Exception(sError);
                }
            }
            catch (Exception e)
            {
                error += "Error writing the application startup path." + Environment.NewLine + "Please grant user rights." + Environment.NewLine + e.Message + Environment.NewLine;
            }
        }

    }
}
