/*
 * Collects the parsed records of one file in order, together with the file's name and an optional
 * database ID that stays null until assigned. Add and Clear first recreate the list if it is null.
 */
using System.Collections.Generic;

namespace PriraVik.Beacon.BusinessObjects
{
    public class ParsedFile
    {
        /// <summary>
        /// Only this class can replace the list, but callers get the live list and can still change
        /// its contents.
        /// </summary>
        public List<ParsedDataElement> Lines { get; private set; }
        public string FileName { get; set; }
        public int? FileID { get; set; }

        public ParsedFile()
        {
            Lines = new List<ParsedDataElement>();
            FileName = "";
            FileID = null;
        }

        public void Add(ParsedDataElement p)
        {
            if (Lines == null) Lines = new List<ParsedDataElement>();
            Lines.Add(p);
        }

        public void Clear()
        {
            if (Lines == null) Lines = new List<ParsedDataElement>();
            Lines.Clear();
        }
    }
}
