/*
 * Gives model classes a shared INotifyPropertyChanged implementation; subclasses call
 * OnPropertyChanged with a property name, and the event fires only when something is subscribed.
 */
using System.ComponentModel;


namespace PriraVik.Desktop.RepositoryBuilder.Models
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
