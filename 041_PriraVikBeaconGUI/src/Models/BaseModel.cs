/*
 * Base for bindable models. OnPropertyChanged raises PropertyChanged with the given property name
 * and does nothing while no handler is attached.
 */
using PriraVik.Client.Infrastructure;
using System.ComponentModel;

namespace PriraVik.Beacon.GUI.Models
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
