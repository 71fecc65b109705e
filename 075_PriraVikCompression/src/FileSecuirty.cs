namespace PriraVik.Compression
{
    using System;
    using System.Linq;
    using System.Security;
    using System.Threading;
    using System.Security.AccessControl;
    using System.IO;




    /// <summary>
    /// Set of functions to support security access while reading and writing files.
    /// </summary>
    public static class FileSecuirty
    {
        /// <summary>
        /// Provides a security adjustment for an existing file to provide read/write permissions.
        /// </summary>
        /// <param name="filename"></param>
        public static void AdjustReadWriteFile(String filename)
        {
            // Adds an allow rule giving "Everyone" full control on top of the file's existing
            // rules, and removes none. Every failure, such as missing rights or a missing file, is
            // only written to the console, so callers never see an exception.
            try
            {
                //Get Everyone access (requires security/allow); you need to run as administrator
                //otherwise you will get an exception.
                FileSystemAccessRule userRule = new FileSystemAccessRule("Everyone", FileSystemRights.FullControl, AccessControlType.Allow);

                //Get the current security access from the file on disk: 
                //required if security has been changed please run as administrator
                FileSecurity previousAccess = File.GetAccessControl(filename);

                //Set Full Access on the file
                previousAccess.AddAccessRule(userRule);

                //Re-assign the security access
                File.SetAccessControl(filename, previousAccess);

                Console.WriteLine("Access control adjusted for: " + Path.GetFileName(filename));
            }
            catch (Exception ex)
            {
                Console.WriteLine("Security Adjustment Error: " + ex.Message.ToString());
            }
        }
    }
}
