/*
 * Base class for bindable models: setters call OnPropertyChanged with their own property name, and
 * PropertyChanged is raised only when a handler is attached.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.LargeBatch.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null) { this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }

        #endregion // INotifyPropertyChanged Members
    }
}
