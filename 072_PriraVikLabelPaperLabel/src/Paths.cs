/*
 * Central place for the application's file locations and file-name patterns, all rooted in a
 * folder under the machine-wide common application data directory. Each folder property creates
 * its directory if it is missing, so callers can write to the returned path directly. Label
 * profiles are stored as "PTLProfile_<name>.lbl" files, while temporary label files and logs live
 * in subfolders. The purge methods delete old files from those subfolders and ignore files that
 * cannot be deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace PriraVik.Label.PaperLabel
{
    public static class Paths
    {

        public const string Filefilter = "Label Profiles (.lbl)|*.lbl";

        public const string LabelFileStarting = "TempPriraVikLabel_";

        public const string LabelExtension = ".XPS";

        /// <summary>
        /// Builds a new list on every get by scanning the settings folder. For
        /// "PTLProfile_Shipping.lbl" the name is "Shipping" and the timestamp is the file's last
        /// write time, and the pattern matches what FormatLabelFileName produces.
        /// </summary>
        public static List<LabelProfileFile> Profiles
        {
            get
            {
                List<LabelProfileFile> _list = new List<LabelProfileFile>();

                foreach (string s in Directory.GetFiles(SettingPath))
                {
                    if ((s.EndsWith(".lbl")) && (s.Contains("PTLProfile_")))
                    {
                        LabelProfileFile p = new LabelProfileFile();
                        p.Name =  Path.GetFileNameWithoutExtension(s);
                        p.Name = p.Name.Replace("PTLProfile_", "");
                        p.FileName = s;

                        FileInfo fi = new FileInfo(s);
                        p.lastCreate = fi.LastWriteTime;

                        _list.Add(p);

                    }
                }

                return _list;
            }
        }


        public static string ApplicationDataPath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            }
        }



        #region Labels


        public static string GetTempLabelFile()
        {
            // The name is the prefix, then a timestamp down to hundred-thousandths of a second,
            // then ".XPS", which is how PurgeTempLabelFiles recognises these files by prefix and
            // extension.
            return Paths.LabelPath +  Paths.LabelFileStarting + DateTime.Now.ToString("MMddyyyy_Hmmss_fffff") + Paths.LabelExtension;
        }

        public static void PurgeTempLabelFiles()
        {
            string[] labels = System.IO.Directory.GetFiles(Paths.LabelPath);

            foreach (string s in labels)
            {
                if ((s.Contains(PriraVik.Label.PaperLabel.Paths.LabelFileStarting)) && (s.EndsWith(PriraVik.Label.PaperLabel.Paths.LabelExtension)))
                {
                    FileInfo fi = new FileInfo(s);
                    // Only files last accessed more than two minutes ago are removed. A delete
                    // that throws, for example because the file is still open, is ignored, and the
                    // file is considered again on the next purge.
                    if (fi.LastAccessTime < System.DateTime.Now.AddMinutes(-2))
                    {
                        try
                        {
                            System.IO.File.Delete(s);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }


        public static String SettingPath
        {
            get
            {
                string userPath = ApplicationDataPath +@"\PriraVik Client\PriraVik Pick Ticket Designer\";

                if (Directory.Exists(userPath))
                    return userPath;

                // CreateDirectory also creates any missing parent folders, so the whole chain
                // under the common data folder exists after the first call.
                Directory.CreateDirectory(userPath);
                return userPath;

            }
        }

        public static bool LabelExists(string name)
        {
            return System.IO.File.Exists(Paths.FormatLabelFileName(name));
        }

        public static String FormatLabelFileName(string name)
        {
            // The name is trimmed, so " Shipping " and "Shipping" map to the same
            // PTLProfile_Shipping.lbl file.
            return Paths.SettingPath + "PTLProfile_" + name.Trim() + ".lbl";
        }


        public static String LabelPath
        {
            get
            {
                string userPath = SettingPath + @"\SavedLabels\";

                if (Directory.Exists(userPath))
                    return userPath;

                Directory.CreateDirectory(userPath);
                return userPath;

            }
        }
        #endregion

        #region Logging

        public static string LogPath
        {
            get
            {
                string userPath = SettingPath + @"\Logs\";

                if (Directory.Exists(userPath))
                    return userPath;

                Directory.CreateDirectory(userPath);
                return userPath;

            }
        }

        public static void PurgeLogs()
        {
            string[] logs = System.IO.Directory.GetFiles(Paths.LogPath);

            foreach (string s in logs)
            {
                FileInfo fi = new FileInfo(s);
                // Any file in the log folder that has not been accessed in the last five days is
                // deleted, whatever its name.
                if (fi.LastAccessTime < System.DateTime.Now.AddDays(-5))
                {
                    try
                    {
                        System.IO.File.Delete(s);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

        }
        public static void WriteLogItem(string s)
        {
            try
            {
                // There is one file per day, and it is appended to. Each line starts with the time
                // in the current culture's long time pattern, and exceptions from opening or
                // writing the file are swallowed here.
                string fileName =
                    System.DateTime.Now.ToString("MMddyyy") + @"_Log.txt";

                using (StreamWriter sw = new StreamWriter(PriraVik.Label.PaperLabel.Paths.LogPath + fileName, true))
                {
                    sw.WriteLine(System.DateTime.Now.ToString("T") + "  " + s);
                }
            }
            catch (Exception)
            {
            }
        }


        #endregion

    }
}
