/*
 * Gives models a PropertyChanged event; subclasses call OnPropertyChanged with a property name,
 * and nothing is raised while no handler is attached.
 */
using System.ComponentModel;

namespace PELVAVIO.Import.FlatFile.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Implementation
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }
        #endregion
    }
}
