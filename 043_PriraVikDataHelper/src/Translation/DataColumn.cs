/*
 * Describes one source column by name, the manipulations to run on it, and a GUID string as
 * UniqueID. Setting SourceColumnName or Manipulations raises PropertyChanged so bound views can
 * refresh, while setting UniqueID raises nothing.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    [Serializable]
    public class DataColumn : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

        }
        private string _SourceColumnName;
        public string SourceColumnName
        {
            get { return _SourceColumnName; }
            set
            {
                _SourceColumnName = value;
                OnPropertyChanged("SourceColumnName");
            }
        }

        public string UniqueID { get; set; }

        private ManipulateData _Manipulations;
        public ManipulateData Manipulations
        {
            get { return _Manipulations; }
            set
            {
                _Manipulations = value;
                OnPropertyChanged("Manipulations");
            }
        }
      
        /// <summary>
        /// Values are assigned through the setters, so PropertyChanged is raised here too, before
        /// any handler can be attached. Manipulations starts as a new ManipulateData rather than
        /// null, so ConcatenationItem.Name can read its text without falling into its catch.
        /// </summary>
        public DataColumn() 
        {
            SourceColumnName = "";
            Manipulations = new ManipulateData();
            UniqueID = Guid.NewGuid().ToString();
        
        }


    }
}
