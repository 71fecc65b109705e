/*
 * Base class giving models a PropertyChanged event that derived setters raise through
 * OnPropertyChanged.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Import.ExcelOLEDB.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        #region implementation of Interface INotifyPropertyChanged
        protected void OnPropertyChanged(string propertyName)
        {
            // Skipping the call when no handler is attached avoids a null reference.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged; 
        #endregion
    }
}
