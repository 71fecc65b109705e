/*
 * Base for bindable models: subclasses call OnPropertyChanged with a property name, and
 * PropertyChanged is raised only when something has subscribed.
 */
#region using statements

using System.ComponentModel;
#endregion

namespace PriraVik.Transaction.ReturnsTechnology.Models
{
    public class BaseModel : INotifyPropertyChanged
    {

        #region Interface implementations
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
