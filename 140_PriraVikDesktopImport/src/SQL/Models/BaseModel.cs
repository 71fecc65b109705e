/*
 * Base for models that report property changes: a subclass stores a new value, then calls
 * OnPropertyChanged with the property's name, which listeners of PropertyChanged receive.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace PriraVik.Desktop.Import.SQL.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if(this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
            
    }
}
