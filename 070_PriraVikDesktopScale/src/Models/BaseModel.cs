/*
 * Gives models a base that raises PropertyChanged with the changed property's name, so bound views
 * update; nothing is raised when there are no subscribers.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Scale.Models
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
