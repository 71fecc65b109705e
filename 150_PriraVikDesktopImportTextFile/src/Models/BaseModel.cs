/*
 * Gives models a shared change notification: subclasses call OnPropertyChanged with a property
 * name, which raises PropertyChanged when any handler is attached.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Import.TextFile.Models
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
