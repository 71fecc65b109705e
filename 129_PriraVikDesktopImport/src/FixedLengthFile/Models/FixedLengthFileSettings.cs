/*
 * Describes how to read one fixed-length text file: the ordered field list, the file path, a
 * source name, whether the first line holds column headers, an encoding name and an ID stamped
 * with the creation time. ShouldAddRow applies the fields' filter values to a parsed DataRow, so
 * an importer can drop rows that fail any filter.
 */
using PriraVik.Client.Infrastructure.DataSource;
using System;
using System.Collections.Generic;
using System.Data;


namespace PriraVik.Desktop.Import.FixedLengthFile.Models
{
    [Serializable()]
    public class FixedLengthFileSettings : IFileSettings
    {
        #region Instance Variables
        private bool _colunnHeaders;
        private List<FixedLengthField> _fields;
        private string _FileName;
        private string _SourceName;
        private string _UniqueID;

        private bool _FilterRecords;
        private string _FilterCondition;

        private string _EncodingType;

   
        #endregion

        #region Properties
        public string EncodingType
        {
            get
            {
                return _EncodingType;
            }
            set
            {
                _EncodingType = value;
            }
        }
        public string UniqueID
        {
            get
            {
                return _UniqueID;
            }
            set
            {
                _UniqueID = value;
            }
        }
        public string SourceName
        {
            get
            {
                return _SourceName;
            }
            set
            {
                // Spaces are removed on every set, so "My Source" is stored as "MySource"; a null
                // value throws because Replace is called on it.
                _SourceName = value.Replace(" ", "");
            }
        }

        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
            }
        }

        /// <summary>
        /// Just the name part of the path, so C:\data\in.txt gives in.txt; empty for a null or
        /// blank path and for any path Path.GetFileName rejects.
        /// </summary>
        public string CleanFileName
        {
            get
            {
                if (FileName == null || FileName.Trim() == "")
                    return "";
                else
                {
                    try
                    {
                        return System.IO.Path.GetFileName(FileName);
                    }
                    catch (Exception)
                    {
                        return "";
                    }
                }
            }
        }
        public List<FixedLengthField> Fields
        {
            get
            {
                return _fields;
            }
            set
            {
                _fields = value;
            }
        }
        /// <summary>
        /// Rebuilt from Fields on each read, keeping only fields with a non-empty FilterValue, in
        /// field order.
        /// </summary>
        private List<FixedLengthField> Filters
        {
            get
            {
                List<FixedLengthField> list = new List<FixedLengthField>();
                foreach (FixedLengthField f in Fields)
                    if (!string.IsNullOrEmpty(f.FilterValue))
                    {
                        list.Add(f);
                    }
                return list;
            }
        }

        /// <summary>
        /// A row passes only if every filtered column, trimmed and upper-cased, equals the filter
        /// value compared the same way, so a cell " ab " passes filter "AB". A null row gives
        /// false; null Fields or no filters gives true. A filter FieldName that is not a column of
        /// the row makes the indexer throw.
        /// </summary>
        public bool ShouldAddRow(DataRow row)
        {
            if (row == null)
                return false;

            else if (Fields == null)
                return true;

            if (Filters.Count < 1)
                return true;

            foreach (FixedLengthField field in Filters)
            {
                string sFieldValue = (row[field.FieldName] ?? "").ToString().ToUpper().Trim();
                if (sFieldValue != field.FilterValue.ToUpper().Trim())
                    return false;

            }

            return true;

        }
        public bool ColumnHeaders
        {
            get
            {
                return _colunnHeaders;
            }
            set
            {
                _colunnHeaders = value;
            }
        }

        #endregion

        #region Constructors
        public FixedLengthFileSettings()
        {
            _colunnHeaders = false;
            _fields = new List<FixedLengthField>();
            FileName = "";
            SourceName = "";

            // The ID is FixedFile_ followed by the local creation time down to five digits of a
            // second.
            this.UniqueID = "FixedFile_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fffff");
        }
        #endregion
    }
}
