/*
 * Base for bindable models: OnPropertyChanged raises PropertyChanged with the given name, and does
 * nothing while no handler is attached.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PriraVik.Desktop.Mapping.Models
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
