/*
 * Base for models that report property changes: a subclass calls OnPropertyChanged with a property
 * name, which raises PropertyChanged only when there are subscribers.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Import.MySQL.Models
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
