/*
 * Base class that raises PropertyChanged with the given property name, so that bound views can
 * refresh.
 */
using System.ComponentModel;
namespace PriraVik.Desktop.MassInstaller.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // No event is raised when nothing is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
