/*
 * Opens the 32-bit registry view of the local machine at the full .NET Framework 4 setup key and
 * returns "true" or "false" depending on whether its Release value reaches a fixed threshold.
 */
using System;
using System.Security.Permissions;
using Microsoft.Win32;

namespace ToolboxLauncher
{
    [RegistryPermission(System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
    public static class DetectDotNetVersion
    {
        [RegistryPermission(System.Security.Permissions.SecurityAction.Demand, Read = @"HKEY_LOCAL_MACHINE")]
        public static string CheckForValidVersion()
        {
            try
            {
                // If the subkey is missing, OpenSubKey returns null and GetValue throws, so the
                // caller receives the exception message instead.
                using (RegistryKey ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
                {
                    // A missing Release value is null, which Convert.ToInt32 turns into 0, giving
                    // "false".
                    int s =Convert.ToInt32(ndpKey.GetValue("Release"));
                    if (s >= 528040)
                    {
                        return "true" ;
                    }
                    else
                    {
                        return "false" ;
                    }
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
    }
}
