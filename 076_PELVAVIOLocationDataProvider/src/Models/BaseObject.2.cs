/*
 * Implements INotifyPropertyChanged with one protected helper that raises PropertyChanged for a
 * named property, and only when a handler is attached.
 */
using System.ComponentModel;

namespace PELVAVIO.Location.DataProvider.Models
{
    public class BaseObject : INotifyPropertyChanged
    {

        public  event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyname)
        {
            if(this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyname));
           
        }
    }
}
