/*
 * Gives model classes change notification: a subclass calls OnPropertyChanged with a property name
 * to raise PropertyChanged, which does nothing when no handler is attached.
 */
using System.ComponentModel;

namespace PELVAVIO.Print.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if(PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
