/*
 * Tells which host program is running from the file name of the current executable: IsShell
 * matches the desktop client and IsService matches the toolbox service executable. Each property
 * recomputes on every read, writes the executable name to the console, and returns false on any
 * exception.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace PriraVik.Client.Infrastructure.ServiceJobs
{
    public static class ToolboxServiceInstalled
    {
        public static Boolean IsShell
        {
            get
            {
                try
                {
                    //Console version doesn't count
                    string sName = System.Windows.Forms.Application.ExecutablePath;
                    string fName = Path.GetFileName(sName);
                    Console.WriteLine("Executing .exe " + fName);
                    if (fName.Contains("PriraVik.Desktop.Client.exe"))
                        return true;
                    else
                        return false;
                }
                catch (Exception) { return false; }
            }
        }

        public static Boolean IsService
        {
            get
            {
                try
                {
                    //Console version doesn't count
                    string sName = System.Windows.Forms.Application.ExecutablePath;
                    string fName = Path.GetFileName(sName);
                    Console.WriteLine("Executing .exe " + fName);

                    // A substring test on the file name, so any executable whose name contains
                    // this text counts as the service; ServiceLoggerz uses this result to decide
                    // whether to bypass the WPF dispatcher.
                    if (fName.Contains("ToolboxService.exe"))
                        return true;
                    else
                        return false;
                    
                }
                catch (Exception) { return false; }
            }
        }
    }
}
