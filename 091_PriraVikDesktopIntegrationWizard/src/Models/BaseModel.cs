/*
 * Raises PropertyChanged for a given property name so bound views refresh, and does nothing when
 * no handler is attached.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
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
