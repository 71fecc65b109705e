/*
 * Represents one row in the export profile list: display name, full source path, creation date and
 * a selection flag that the export reads. Each setter raises PropertyChanged under the property's
 * own name, so bound checkboxes and columns update when a value is assigned.
 */
using PriraVik.Label.PaperLabelDesigner.Views;
using System;

namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    public class LabelFile:BaseViewModel
    {
        public LabelFile()
        {}
        string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; OnPropertyChanged("Name"); }
        }

        DateTime _CreateDate;
        public DateTime CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; OnPropertyChanged("CreateDate");}
        }

        bool _IsSelected;
        public bool IsSelected
        {
            get { return _IsSelected; }
            set { _IsSelected = value; OnPropertyChanged("IsSelected"); }
        }
        /// <summary>
        /// Holds the full source path; the export builds its destination from only the file-name
        /// part of this path.
        /// </summary>
        string _FileName;
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; OnPropertyChanged("FileName"); }
        }
    }
}
