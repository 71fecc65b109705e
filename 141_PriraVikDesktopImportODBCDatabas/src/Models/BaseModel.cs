/*
 * Base for bindable models, whose property setters call OnPropertyChanged with the property name
 * to notify listeners.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Import.ODBCDatabase.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        #region Implement INotifyPropertyChanged interface

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps the null check and the call on the same delegate.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Implement INotifyPropertyChanged interface
    }
}
