namespace PriraVik.Desktop.Locator.Models
{
    using System.ComponentModel;

    /// <summary>
    /// Base for bindable models; subclasses raise change notices through OnPropertyChanged.
    /// </summary>
    public class BaseModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // The event is raised only when a handler is attached; with none, the call does
            // nothing.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}                         
