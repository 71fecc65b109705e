/*
 * Gives models a PropertyChanged event and a helper that raises it with a property name, doing
 * nothing when no handler is attached.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Link.ShippingModeOptimization.Models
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
