/*
 * Base for models that report property changes through INotifyPropertyChanged; subclasses call
 * OnPropertyChanged with the changed property's name.
 */
using System;
using System.ComponentModel;

namespace PriraVik.MIBEVIO.BusinessObjects.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(String propertyName)
        {
            // Does nothing when no handler is subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
