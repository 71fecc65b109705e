/*
 * Grants the Windows "Everyone" account full control of a file by adding an allow rule to the
 * file's existing access list. Any exception, such as a missing file or lacking rights to change
 * permissions, is caught and ignored, so callers never see a failure from this step.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace PriraVik.DataHelper
{
    public static class FileSecurity
    {
        /// <summary>
        /// Attempts to setup security permissions on the input file so that everyone has permissions to read/write/delete the file</summary>
        public static void AdjustReadWriteFile(string filename)
        {
            try
            {
                FileSystemAccessRule rule = default(FileSystemAccessRule);
                rule = new FileSystemAccessRule("Everyone", FileSystemRights.FullControl, AccessControlType.Allow);
                System.Security.AccessControl.FileSecurity acl = default(System.Security.AccessControl.FileSecurity);
                acl = File.GetAccessControl(filename);
                acl.AddAccessRule(rule);
                File.SetAccessControl(filename, acl);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }
    }
}
