/*
 * Base for bindable models: subclasses call OnPropertyChanged with a property name after changing
 * a value, and the event is raised only when a handler is attached.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Import.SQLCompact.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
