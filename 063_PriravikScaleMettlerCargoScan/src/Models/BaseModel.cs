using System.ComponentModel;

namespace Priravik.Scale.Mettler.CargoScan.Models
{
    /// <summary>
    /// Base for bindable models; raises PropertyChanged when something is subscribed.
    /// </summary>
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
