/*
 * Base class that lets derived models raise property-change notifications; OnPropertyChanged does
 * nothing while no handler is subscribed.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Import.FixedLengthFile.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
