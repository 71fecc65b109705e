/*
 * Base class for models that raise INotifyPropertyChanged; OnPropertyChanged sends the given
 * property name and does nothing when no handler is attached.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace RepositoryDownloader.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
