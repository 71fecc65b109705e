using System.ComponentModel;

namespace PriraVik.Desktop.Client.Models
{
    /// <summary>
    /// Base of the shell's bindable models: raises PropertyChanged for the named property.
    /// </summary>
    public class BaseNotificationModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
