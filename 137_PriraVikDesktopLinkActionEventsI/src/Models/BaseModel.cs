/*
 * Base class that raises INotifyPropertyChanged notifications for derived models, which call
 * OnPropertyChanged with the name of the changed property.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
