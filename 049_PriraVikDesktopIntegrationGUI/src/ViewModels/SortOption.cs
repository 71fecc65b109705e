/*
 * Represents one row of the sort editor, a chosen column and a direction, which SortString turns
 * into a DataView sort clause. Setting Direction or Column raises a property change, which the
 * record selection popup listens to in order to re-sort.
 */
namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public class SortOption : PriraVik.Desktop.Integration.GUI.Models.BaseModel
    {
        #region Fields
        public const string ASC = "Ascending";
        public const string DESC = "Descending";
        public const string SELECT = "Select Sort Column";
        private string _Direction;
        private SortColumnName _Column;
        #endregion
        #region Methods
        /// <summary>
        /// A new option is ascending and points at a placeholder column named SELECT, so it
        /// contributes no clause until a real column is set.
        /// </summary>
        public SortOption()
        {
            _Direction = ASC;
            _Column = new SortColumnName() { DataSetColumnName = SELECT, MappingName = "" };
        }
        /// <summary>
        /// Gives an empty string for a null or empty column name or for the placeholder. Otherwise
        /// it gives the column name plus " ASC" when Direction equals ASC, and " DESC" for any
        /// other value, e.g. column "Qty" with Direction "Descending" gives "Qty DESC".
        /// </summary>
        public string SortString
        {
            get
            {
                if (_Column != null && !string.IsNullOrEmpty(_Column.DataSetColumnName))
                {
                    string sortstring = _Column.DataSetColumnName;
                    if (_Column.DataSetColumnName == SELECT)
                        return "";
                    else if (_Direction == ASC)
                        sortstring += " ASC";
                    else
                        sortstring += " DESC";
                    
                    return sortstring;
                }
                return "";
            }
        }
        public string Direction
        {
            get { return _Direction; }
            set 
            { 
                _Direction = value;
                OnPropertyChanged("Direction");
            }
        }
        public SortColumnName Column
        {
            get { return _Column; }
            set 
            { 
                _Column = value;
                OnPropertyChanged("Column");
            }
        }
        #endregion
    }
}
