/*
 * Describes an imported file by database key, path and import date, and builds a label for listing
 * it.
 */
using System;

namespace PriraVik.Beacon.BusinessObjects
{
    public class ImportedFile
    {
        public int? DatabaseID { get; set; }

        public String FilePath { get; set; }

        public DateTime ImportDate { get; set; }

        /// <summary>
        /// A null or negative DatabaseID shows "Select File". Otherwise the label is the date as
        /// yyyy.MM.dd with a 12-hour hh:mm time, then two spaces, a dash and the file name without
        /// its folder.
        /// </summary>
        public String Dispaly { get {
            String name;
            if (DatabaseID == null || DatabaseID.Value < 0)
                return "Select File";
            else
            {
                name = System.IO.Path.GetFileName(FilePath);
                name = ImportDate.ToString("yyyy.MM.dd hh:mm") + "  - " + name;
                return name;
            }
        } }

        public ImportedFile() { }
    }
}
