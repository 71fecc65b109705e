/*
 * Base for models that raise INotifyPropertyChanged; subclasses call OnPropertyChanged with the
 * property name, and nothing is raised when no handler is attached.
 */
using System.ComponentModel;

namespace PriraVik.Reporting.Service
{
    public class BaseModel : INotifyPropertyChanged
    {
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
