/*
 * Gives the "Everyone" account an allow rule for FullControl on one file by reading its access
 * control list, adding the rule and writing the list back. Any failure, such as a missing file or
 * denied access, is printed to the console and not rethrown, so callers cannot tell whether it
 * worked.
 */
using System;
using System.IO;
using System.Security.AccessControl;

namespace PriraVik.Compression
{
    public static class FileSecuirty
    {
        public static void AdjustReadWriteFile(string filename)
        {
            try
            {
                // Attempt to add Write access to the file.
                FileSystemAccessRule writeAccess =
                    new FileSystemAccessRule(
                        "Everyone",
                        FileSystemRights.FullControl,
                        AccessControlType.Allow
                        );

                // We can't set the security until we get access to it first.
                FileSecurity tmpSecurity = File.GetAccessControl(filename);
                // AddAccessRule changes only the copy read above; nothing changes on disk until
                // SetAccessControl writes it back.
                tmpSecurity.AddAccessRule(writeAccess);
                File.SetAccessControl(filename, tmpSecurity);
                Console.WriteLine("Access control adjusted for: " +
                    Path.GetFileName(filename));
            }
            catch (Exception ex)
            {
                Console.WriteLine("Security Adjustment Error: " + ex.Message.ToString());
            }
        }
    }
}
