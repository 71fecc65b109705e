/*
 * Holds the settings for one export file (target folder, base name, date suffix and format) and
 * derives from them a full output path and a validation message. Setting the folder, base name or
 * suffix calls validate, which raises change notifications for the derived Validation,
 * FormattedFileName, Valid and NotValid properties so that bound views re-read them. Validation
 * checks the file system each time it is read. FormattedFileName stamps the current local time
 * each time it is read, so two reads can give different paths.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using PriraVik.Shipping.WPF.Framework;

namespace PriraVik.Desktop.LargeBatch.Models
{
    public class ExportFileFormat : BaseModel
    {
        private ExportType _ExportType;
        public ExportType ExportType 
        
        { 
            get { return _ExportType; }
            set
            {
                _ExportType = value;
                OnPropertyChanged("ExportType");
            }
        }

        private string _Directory;
        public string Directory 
        {
            get { return _Directory; }
            set
            {
                _Directory = value;
                OnPropertyChanged("Directory");
                // Directory.Exists is evaluated inside Validation, so notifying here makes
                // listeners re-check the new folder against the disk.
                validate();
            }
        }

        private string _BaseFileName;
        public string BaseFileName 
        {
            get { return _BaseFileName; }
            set
            {
                _BaseFileName = value;
                OnPropertyChanged("BaseFileName");
                validate();
            }
        }

        private DateSuffixType _AppendDateType;
        public DateSuffixType AppendDateType 
        {
            get { return _AppendDateType; }
            set
            {
                _AppendDateType = value;
                OnPropertyChanged("AppendDateType");
                validate();
            }
        }

        public void validate()
        {
            OnPropertyChanged("Validation");
            OnPropertyChanged("FormattedFileName");
            OnPropertyChanged("Valid");
            OnPropertyChanged("NotValid");
        }

        /// <summary>
        /// True only when Validation returns the empty string, so the two rules in Validation are
        /// the sole conditions for validity.
        /// </summary>
        public Boolean Valid   { get   {  if (String.IsNullOrEmpty( Validation) ) return true; else return false;    }             }
        public Boolean NotValid { get   {return !Valid;    } }
        public String  Validation
        {
            get
            {
                // The folder rule is checked first, so when both the folder and the name are bad
                // only the folder message is shown.
                if (String.IsNullOrEmpty(Directory) || !System.IO.Directory.Exists(Directory)) return "Invalid folder or directory.";
                else if (String.IsNullOrEmpty(BaseFileName)) return "Base file name cannot be empty.";
                else return "";
            }
        }

        public ExportFileFormat()
        {
            // The defaults are the user's personal documents folder, an empty name (which
            // Validation reports as invalid until one is typed), no date suffix and Excel output.
            Directory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            BaseFileName = "";
            AppendDateType = DateSuffixType.None;
            ExportType = ExportType.Excel;
        }

        private string FileExtension
        {
            get
            {
                switch (ExportType)
                {
                    case ExportType.Excel: return ".XLSX";
                    case ExportType.CSV: return ".CSV";
                    case ExportType.TAB: return ".TXT";
                    // Any ExportType value other than the three listed falls through to this
                    // extension.
                    default: return ".fdx";
                }
            }
        }

        public string FormattedFileName
        {
            get
            {
                // Trim removes leading and trailing spaces from the name, so "  orders " becomes
                // "orders".
                string f = BaseFileName.Trim();

                // With DateAndTime, "orders" becomes "orders_" plus an eight-digit date, an
                // underscore and a six-digit 24-hour time, then the extension. With DateOnly only
                // the date part is added, and with None the name is left as it is.
                switch (AppendDateType)
                {
                    case DateSuffixType.DateAndTime: f = f + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss"); break;
                    case DateSuffixType.DateOnly: f = f + "_" + DateTime.Now.ToString("yyyyMMdd"); break;
                }
                f += FileExtension;
                // Path.Combine joins the folder and the file name with the platform separator.
                return System.IO.Path.Combine(Directory, f);
            }
        }

    }
}
