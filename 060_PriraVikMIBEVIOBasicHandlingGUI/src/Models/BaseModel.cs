// The change-notifying base of this module's settings models.
using System.ComponentModel;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Models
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
