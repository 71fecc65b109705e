/*
 * Keeps named counters in one text file under the system temp path, one line per counter in the
 * form ID||||value. GetAutoIncrementValue reads every line, raises or adds the requested counter,
 * rewrites the whole file and returns the new value. The path properties create the file empty on
 * first use and pass it to FileSecurity.AdjustReadWriteFile.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.Windows.Controls;

namespace PriraVik.DataHelper
{
public static class AutoIncrementPaths
{
    public static String AutoIncrementFileName = "PriraVikDataHelperAutoIncrement.cfg";

    public static string TempPath
    {
        get
        {
            string temppath = System.IO.Path.GetTempPath();
            // Adds a trailing backslash when missing, so appending the file name yields a path
            // inside the folder.
            if (!temppath.EndsWith("\\"))
            {
                temppath = temppath.Trim() + "\\";
            }
            return temppath;
        }
    }

    public static string AutoIncrementFilePath
    {
        get
        {
            string TempFilePath = TempPath + AutoIncrementFileName;
            // An empty file reads as zero lines, so the first counter request falls through to the
            // not-found branch.
            if (!File.Exists(TempFilePath))
            {
                File.WriteAllText(TempFilePath, "");
                FileSecurity.AdjustReadWriteFile(TempFilePath);
            }
            return (TempFilePath);
        }
    }

    /// <summary>
    /// Gets the auto increment value and increments it by 1
    /// </summary>
    /// <param name="ID"></param>
    /// <param name="starting"></param>
    /// <returns></returns>
    public static int GetAutoIncrementValue(string ID, int starting)
    {
        string key = "||||";
        string filepath = AutoIncrementFilePath;


        string[] lines = File.ReadAllLines(filepath);
        string results = "";

        int autoIncrementValue = starting;
        bool found = false;
        foreach (string line in lines)
        {
            // Matching on ID plus the separator keeps ID "A" from matching a line "AB||||5".
            if (line.StartsWith(ID + key))
            {
                string[] spilts = line.Split(new String[] { key }, StringSplitOptions.None);

                if (spilts.Length > 1)
                {
                    // On unparsable text TryParse sets the value to 0, so the counter restarts at
                    // 1.
                    int.TryParse(spilts[1], out autoIncrementValue);

                    // increment by 1
                    autoIncrementValue++;

                    // Wraps at the top: a stored 900000 becomes 900001 and is reset to 0.
                    if (autoIncrementValue > 900000)
                    {
                        autoIncrementValue = 0;
                    }

                    results += ID + key + autoIncrementValue.ToString() + Environment.NewLine;
                    found = true;
                }
            }
            else
            {
                results += line + Environment.NewLine;
            }
        }


        // A new ID is stored and returned as starting itself, not starting + 1; the next call
        // returns starting + 1.
        if (found == false)
        {
            results += ID + key + autoIncrementValue.ToString() + Environment.NewLine;
        }

        // The whole file is rewritten from the rebuilt text, keeping every other line in order.
        File.Delete(filepath);
        File.WriteAllText(filepath, results);



        FileSecurity.AdjustReadWriteFile(filepath);


        return autoIncrementValue;
    }



}
}
