/*
 * Gives the models INotifyPropertyChanged; the event is copied to a local before the null check so
 * an unsubscribe in between cannot null it mid-call.
 */
using System.ComponentModel;

namespace PriraVik.Security.Configuration.Models
{
    public class baseObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyname)
        {
            var _temp = PropertyChanged;
            if(_temp!=null)
                _temp(this, new PropertyChangedEventArgs(propertyname));
        }
    }
}
