using System.ComponentModel;

namespace PriraVik.Desktop.SQLControlPanel.Models
{
    /// <summary>
    /// Base Model class for MVVM. All models extend this base class for the INotifyPropertyChanged.
    /// </summary>
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This message is fired when a property is changed in the UI so the UI can update. Typically called from
        /// the set method of each property.
        /// </summary>
        /// <param name="propertyName">Name of the property that changed.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // No handler is attached until a view binds, so setters may call this before then; the
            // name passed must match the property exactly, since bindings look it up by string.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
