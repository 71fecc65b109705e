/*
 * Base class that raises INotifyPropertyChanged notifications. Derived models call
 * OnPropertyChanged with a property name, and nothing is raised while no handler is subscribed.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.RateValidation.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
