/*
 * Base class that raises PropertyChanged for subclasses through OnPropertyChanged.
 */
using System.ComponentModel;

namespace BelraZo.Models
{
    public class baseObject : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyname)
        {
            // Copying the handler first keeps an unsubscribe after the null check from causing a
            // null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyname));
            }
        }

    }
}
