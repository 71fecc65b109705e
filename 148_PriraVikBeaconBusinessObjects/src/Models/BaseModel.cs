/*
 * Base for bindable models: subclasses call OnPropertyChanged from their setters with the
 * property's name, and subscribed listeners are notified; with no subscriber nothing is raised.
 */
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public BaseModel()
        {
        }
    }
}
