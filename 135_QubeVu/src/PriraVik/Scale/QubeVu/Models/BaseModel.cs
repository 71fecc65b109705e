/*
 * Base class that raises PropertyChanged with the given property name, so views bound to a
 * subclass refresh when its setters call OnPropertyChanged.
 */
using System.ComponentModel;

namespace PriraVik.Scale.QubeVu.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
