/*
 * Base for bindable models: OnPropertyChanged raises PropertyChanged with the given property name,
 * and does nothing when nothing has subscribed.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.GUI.PELVAVIO.Import.Models
{
    public class BaseModel : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
