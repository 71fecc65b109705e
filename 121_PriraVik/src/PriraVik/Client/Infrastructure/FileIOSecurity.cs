/*
 * Grants the Everyone group full control of one file by adding an allow rule to its existing
 * access list. Any error, such as a missing file, is swallowed, so callers carry on regardless.
 */
using System;
using System.IO;
using System.Security.AccessControl;

namespace PriraVik.Client.Infrastructure
{
    public static class FileIOSecurity
    {
        public static void AdjustReadWriteFile(string filename)
        {
            try
            {
                FileSystemAccessRule fileSystemAccesRule = new FileSystemAccessRule("Everyone", FileSystemRights.FullControl, AccessControlType.Allow);
                FileSecurity fileSecurity = File.GetAccessControl(filename);
                fileSecurity.AddAccessRule(fileSystemAccesRule);
                File.SetAccessControl(filename, fileSecurity);
            }
            catch (Exception e)
            {
                e.Message.ToString();
            }
        }
    }
}
