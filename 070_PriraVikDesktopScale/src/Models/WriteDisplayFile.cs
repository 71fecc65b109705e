/*
 * Stores a yes/no display flag as the presence of a file in the settings folder.
 */
using PriraVik.Client.Infrastructure;
using System;
using System.IO;
namespace PriraVik.Desktop.Scale.Models
{
    public static class WriteDisplayFile
    {
        const string scaleDisplayFileName = "DisplayScale.cfg";
        public static bool DisplayScale
        {
            get
            {
                if (File.Exists(Paths.SettingsPath + scaleDisplayFileName))
                    return true;
                return false;
            }
            // Any existing file is deleted first. A new timestamped file is written only for true,
            // so false leaves no file. File errors are ignored, and the flag keeps whatever state
            // the file system ended in.
            set
            {
                string path = Paths.SettingsPath + scaleDisplayFileName;
                try
                {
                    if (File.Exists(path))
                        File.Delete(path);
                    if (value)
                        File.WriteAllText(path, DateTime.Now.ToString());
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
