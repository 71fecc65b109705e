/*
 * Base class for models that report changes through INotifyPropertyChanged; nothing is raised when
 * no handler is attached.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Provider.Oracle.Models
{
    public class BaseModel: INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
