/*
 * Entry point: runs the prechecks, shows any collected problems, then creates and runs the WPF
 * App. With a non-empty error, startup continues only when it was a database problem and the user
 * answers Yes; any other error ends the process after the message.
 */
using System;
using System.Windows;
using System.Security.Permissions;

namespace ToolboxLauncher
{
    public class Program
    {

        [STAThread]
        [FileIOPermission(System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
        public static void Main()
        {
            string error = "";

            PreChecks.DoPreChecks(out error);

            if (error != "")
            {
                MessageBox.Show(error, "Error Starting Toolbox");
                if (PreChecks.dbError)
                {
                    if (MessageBox.Show("There was a database error do you wish to continue?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
                        return;
                }
                else
                    return;
            }

            var app = new App();
            app.Run();
        }
    }
}
