/*
 * Base class giving models a PropertyChanged event; subclasses call OnPropertyChanged with the
 * property name after changing a value.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;
using PriraVik.DataHelper;

namespace PriraVik.Desktop.Link.ActionsEvents.Time.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        #region Implementation of INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // The null check skips raising the event when nothing is subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
