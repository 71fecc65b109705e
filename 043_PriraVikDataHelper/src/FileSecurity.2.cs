/*
 * Reads a file's access control list, adds an allow rule giving the Everyone group FullControl,
 * and writes the list back.
 */
using System;
using System.Security.AccessControl;
using System.IO;
namespace PriraVik.DataHelper
{
    public static class FileSecurity
    {
        public static void AdjustReadWriteFile(string filename)
        {
            try
            {
                FileSystemAccessRule rule = new FileSystemAccessRule(@"Everyone", FileSystemRights.FullControl, AccessControlType.Allow);
                System.Security.AccessControl.FileSecurity security = File.GetAccessControl(filename);
                security.AddAccessRule(rule);
                File.SetAccessControl(filename, security);
            }
            catch (Exception ex)
            {
                // Errors are discarded, and the method returns normally whether or not the rule
                // was applied.
                ex.Message.ToString();
            }
        }
    }
}
