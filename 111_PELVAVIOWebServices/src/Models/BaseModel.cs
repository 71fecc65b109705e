/*
 * Lets subclasses notify listeners that a named property changed by calling OnPropertyChanged,
 * which does nothing while no handler is attached.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PELVAVIO.WebServices.Models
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
