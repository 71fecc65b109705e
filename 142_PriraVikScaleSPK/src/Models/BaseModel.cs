/*
 * Gives models change notification: OnPropertyChanged raises PropertyChanged with the given
 * property name, and does nothing when nobody has subscribed.
 */
using System.ComponentModel;

namespace PriraVik.Scale.SPK.Models
{
    public class BaseModel:INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
