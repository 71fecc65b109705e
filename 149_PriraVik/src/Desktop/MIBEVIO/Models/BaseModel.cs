/*
 * Base for models that tell listeners about property changes; subclasses call the protected helper
 * after changing a value.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.MIBEVIO.Models
{
    public class BaseModel : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Raises nothing when no handler is subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
