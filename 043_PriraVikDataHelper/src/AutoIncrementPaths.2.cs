/*
 * Keeps per-ID counters in one text file in the temp folder, one "ID||||value" line each.
 * AutoIncrementFilePath creates the file on first use. GetAutoIncrementValue reads every line,
 * bumps the matching counter and rewrites the whole file.
 */
using System;
using System.IO;

namespace PriraVik.DataHelper
{
    public static class AutoIncrementPaths
    {
        public static string AutoIncrementFileName = "PriraVikDataHelperAutoIncrement.cfg";
        public static string TempPath
        {
            get
            {
                string path = Path.GetTempPath();
                if (path.EndsWith("\\"))
                {
                    path = path.Trim() + "\\";
                }
                return path;
            }
        }
        public static string AutoIncrementFilePath
        {
            get
            {
                string temppath = TempPath + AutoIncrementFileName;
                if(!File.Exists(temppath))
                {
                    File.WriteAllText(temppath, "");
                    FileSecurity.AdjustReadWriteFile(temppath);
                }
                return temppath;
            }
        }
        /// <summary>
        /// Returns the next value for ID. An existing line "Order||||41" becomes "Order||||42" and
        /// 42 is returned. An unknown ID is stored and returned as starting, without being
        /// incremented.
        /// </summary>
        public static int GetAutoIncrementValue(string ID, int starting)
        {
            string dash = "||||";
            string path = AutoIncrementFilePath;

            string[] lines = File.ReadAllLines(path);
            string output = "";
            int currentValue = starting;
            bool found = false;
            foreach (string line in lines)
            {
                // The separator is part of the prefix, so ID "A" does not match a line for "AB".
                if (line.StartsWith(ID + dash))
                {
                    string[] parts = line.Split(new string[] { dash }, StringSplitOptions.None);
                    if (parts.Length > 1)
                    {
                        // If the stored text is not a number, TryParse sets currentValue to 0, so
                        // the counter restarts at 1.
                        Int32.TryParse(parts[1], out currentValue);
                        currentValue++;
                        // Values above 900000 wrap to 0; a stored 900000 becomes 900001 and is
                        // stored and returned as 0.
                        if (currentValue > 900000)
                        {
                            currentValue = 0;
                        }
                        output = output + ID + dash + (currentValue.ToString()) + Environment.NewLine;
                        found = true;
                    }
                }
                else
                {
                    output = output + line + Environment.NewLine;
                }
            }
            if (!found)
            {
                output = output + ID + dash + currentValue.ToString() + Environment.NewLine;
            }

            File.Delete(path);
            File.WriteAllText(path, output);
            FileSecurity.AdjustReadWriteFile(path);
            return currentValue;
        }
    }
}
