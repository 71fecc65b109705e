using System;
using System.IO;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// Builds folder paths under the shared settings path. Each getter joins strings, collapses
    /// doubled backslashes, creates the folder if it is missing, and returns the path.
    /// </summary>
    public static class Paths
    {
        public static string SettingsPath
        {
            get
            {
                // Example: a base of "C:\S\" joined with "\PELVAVIO\" gives "C:\S\\PELVAVIO\",
                // which CleanPath reduces to "C:\S\PELVAVIO\".
                var s = CleanPath(PriraVik.Client.Infrastructure.Paths.SettingsPath + "\\PELVAVIO\\");
                MakePath(s);
                return s;
            }

        }
        
        public static string EDIPath
        {
            get
            {
                var s = CleanPath(SettingsPath + "\\EDI\\");
                MakePath(s);
                return s;
            }
        }

        public static string ServiceXMLPath
        {
            get
            {
                // Returns the same folder as SettingsPath; SettingsPath has already created it.
                var s = CleanPath(SettingsPath);
                MakePath(s);
                return s;
            }

        }

        public static string LocationFilesPath
        {
            get
            {
                var s = CleanPath(SettingsPath + "\\Location\\");
                MakePath(s);
                return s;
            }

        }

        private static string CleanPath(string s)
        {
            // Replace works in one pass on non-overlapping pairs, so three backslashes in a row
            // become two, not one.
            return s.Replace("\\\\", "\\");
        }

        private static void MakePath(string s)
        {
            // Any failure to check or create the folder is swallowed, so the getters return the
            // path even when the folder does not exist.
            try
            {
                if (!Directory.Exists(s))
                    Directory.CreateDirectory(s);

            }
            catch (Exception)
            {
               
            }
        }
    }
}
