using System.ComponentModel;

namespace PELVAVIO.Shipping.ServiceAvailability.Models
{
    /// <summary>
    /// Base to use if you ever need to bind to something
    /// </summary>
    public class BaseModel: INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first so a subscriber leaving between the check and
            // the call cannot cause a null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

        }
    }
}
