/*
 * Base for models that raise PropertyChanged with a property's name so bound views can refresh.
 */
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using System.ComponentModel;

namespace PELVAVIO.Location.DataProvider.Models
{
    public class BaseObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyname)
        {
            // The delegate is copied first so that a handler removed after the null check cannot
            // cause a null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyname));
        }

    }
}
