using System.ComponentModel;

namespace PriraVik.Desktop.Link.ActionEvents.Tracking.Models
{
    public class KeyValue : INotifyPropertyChanged
    {
        #region Properties

        private string _Key;
        private string _Value;

        public string Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                // Raises the event on every assignment, even an unchanged one; the string must
                // match the property name or bound views will not refresh.
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Gets the Key.
        /// </summary>
        public string Key
        {
            get { return _Key; }
            set
            {
                _Key = value;
                OnPropertyChanged("Key");
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyValue" /> class.
        /// </summary>
        public KeyValue()
        {
            // Goes through the setters so both fields start empty rather than null; no handler is
            // attached yet, so nothing is notified.
            Key = "";
            Value = "";
        }

        #endregion Constructors

        /// <summary>
        /// The handler to call when a property changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes the PropertyChanged handler.
        /// </summary>
        /// <param name="propertyName">Name of the property that changed.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
