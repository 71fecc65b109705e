/*
 * Describes one source column inside a concatenation: its name, a generated unique ID and the
 * ManipulateData applied to it. Setting the name or replacing the manipulation object raises
 * PropertyChanged so bound views refresh. The event's backing field is excluded from binary
 * serialization.
 */
using System;
using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// Source Column that will be concatendated w/ other values
    /// Can include one or more items
    /// </summary>
    [Serializable]
    public class DataColumn : INotifyPropertyChanged
    {
        string _SourceColumnName;
        private ManipulateData _Manipulations;

        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public string SourceColumnName { get { return _SourceColumnName; } set { _SourceColumnName = value; OnPropertyChanged("SourceColumnName"); } }

        /// <summary>
        /// Plain auto-property with no change notification, unlike the name and manipulations.
        /// </summary>
        public string UniqueID { get; set; }

        public ManipulateData Manipulations { get { return _Manipulations; } set { _Manipulations = value; OnPropertyChanged("Manipulations"); } }

        /// <summary>
        /// Initializes the column value settings upon loading
        /// </summary>
        public DataColumn()
        {
            SourceColumnName = "";
            // Assigned through the property so callers such as ConcatenationItem.Name always find
            // a non-null manipulation object on a new column.
            this.Manipulations = new ManipulateData();
            UniqueID = Guid.NewGuid().ToString();
        }
    }

}
