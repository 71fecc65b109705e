/*
 * Stores the date of the last catalog download in a small file under the online catalog path, as
 * the "DOWNLOADED:" prefix followed by a yyyyMMdd date. Reading returns 1900-01-01 when the file
 * is missing or cannot be parsed. Writing replaces any existing file with the current date. Every
 * file error is swallowed.
 */
using PriraVik.Client.Infrastructure;
using System;
using System.Globalization;
using System.IO;

namespace PriraVik.Desktop.ModuleManager.Models
{
    public static class CatalogLastDownloadTime
    {
        private const string CatalogLastDownlodTime = "LastCatalogDownloadTime.cfg";
        private const string preface = "DOWNLOADED:";
        public static DateTime LastDownloadTime
        {
            get
            {
                string file = Paths.OnlineCatalogPath + CatalogLastDownlodTime;
                DateTime dt = new DateTime(1900, 01, 01);
                try
                {
                    if (System.IO.File.Exists(file))
                    {
                        // The prefix is removed and the text trimmed, leaving eight digits such as
                        // a year, month and day. These parse to midnight of that day, so the time
                        // of day is never kept.
                        string s = System.IO.File.ReadAllText(file).Replace(preface, "").Trim();
                        CultureInfo provider = CultureInfo.InvariantCulture;
                        dt = DateTime.ParseExact(s, "yyyyMMdd", provider);
                    }
                }
                catch (Exception)
                {

                }
                return dt;
            }
            set
            {
                string file = Paths.OnlineCatalogPath + CatalogLastDownlodTime;
                // The assigned value is ignored; DateTime.Now is always the date written.
                tryWriteDate(System.DateTime.Now, file);
            }

        }
        private static void tryWriteDate(DateTime dt, string file)
        {
            try
            {
                // The old file is deleted first, and a failure there is ignored, so WriteAllText
                // still runs against the same path.
                tryDeleteFile(file);
                System.IO.File.WriteAllText(file, preface + dt.ToString("yyyyMMdd"));
            }
            catch (Exception)
            {

            }
        }
        private static void tryDeleteFile(string file)
        {
            try
            {
                if (System.IO.File.Exists(file)) { System.IO.File.Delete(file); }
            }
            catch (Exception)
            {

            }
        }
    }
}
