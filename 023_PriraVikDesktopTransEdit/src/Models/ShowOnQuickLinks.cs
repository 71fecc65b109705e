/*
 * Stores a single show or no-show marker in TransEdit.cfg under Paths.SettingsPath. SetFlag reads
 * the file, removes both markers and appends the chosen one. It then rewrites the file through
 * WriteFlag, which deletes the file, writes the text and adjusts its permissions. GetFlag reports
 * whether the show marker is present, so a missing file reads as false.
 */
using System;
using System.IO;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TransEdit.Models
{
    public static class ShowOnQuickLinks
    {
        private const string Show = "SHOW: YES";
        private const string NoShow = "SHOW: NO";

        public static void SetFlag(bool b)
        {
            try
            {
                // Other text in the file is kept. For example, "SHOW: NO" plus a line break trims
                // to an empty string and becomes "SHOW: YES" plus a line break.
                string existing = fileContents.Replace(Show, "").Replace(NoShow, "").Trim();
                if (b)
                    existing += Show + Environment.NewLine;
                else
                    existing += NoShow + Environment.NewLine;

                WriteFlag(existing);
            }
            catch (Exception ex)
            {
            }
        }

        public static bool GetFlag()
        {
            // Read errors are not caught here, unlike in SetFlag.
            string contents = fileContents;
            if (contents.Contains(ShowOnQuickLinks.Show))
                return true;
            else
                return false;
        }

        private static void WriteFlag(string s)
        {
            DeleteFlag();
            File.WriteAllText(ShowOnQuickLinks.flagPath, s);
            FileIOSecurity.AdjustReadWriteFile(ShowOnQuickLinks.flagPath);
        }

        private static void DeleteFlag()
        {
            try
            {
                if (File.Exists(ShowOnQuickLinks.flagPath))
                    File.Delete(ShowOnQuickLinks.flagPath);
            }
            catch (Exception ex)
            {
            }
        }

        private static string fileContents
        {
            get
            {
                if (File.Exists(ShowOnQuickLinks.flagPath))
                {
                    return File.ReadAllText(ShowOnQuickLinks.flagPath);
                }
                else
                    return "";
            }
        }

        private static string flagPath
        {
            get
            {
                return Paths.SettingsPath + "\\TransEdit.cfg";
            }
        }
    }
}
