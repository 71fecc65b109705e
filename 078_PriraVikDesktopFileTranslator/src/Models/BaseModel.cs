/*
 * Base class whose derived models raise INotifyPropertyChanged by calling OnPropertyChanged with a
 * property name; nothing is raised while no handler is attached.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.File.Translator.Models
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
