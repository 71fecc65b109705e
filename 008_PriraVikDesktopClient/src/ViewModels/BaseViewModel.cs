namespace PriraVik.Desktop.Client.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;

    public class BaseViewModel : INotifyPropertyChanged
    {
        private int? _DisplayedTabIndex;

        /// <summary>
        /// Stores which tab was last selected
        /// </summary>
        public int? DisplayedTabIndex
        {
            get { return _DisplayedTabIndex; }
            set 
            { 
                _DisplayedTabIndex = value;
                OnPropertyChanged("DisplayedTabIndex"); 
            }
        }
                
        #region Base Logic

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected BaseViewModel()
        {
            ThrowOnInvalidPropertyName = true;
        }

        /// <summary>
        /// Warns the developer if this BaseViewModel does not have
        /// a public property with the specified name. This 
        /// method does not exist in a release build.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real,  
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                string msg = "Invalid property name: " + propertyName;

                if (this.ThrowOnInvalidPropertyName)
                    throw new Exception(msg);
                else
                    Debug.Fail(msg);
            }
        }

        protected bool ThrowOnInvalidPropertyName { get; set; }

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        protected void OnPropertyChanged(string propertyName)
        {
#if DEBUG
            VerifyPropertyName(propertyName);
#endif

            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
        #endregion
    }
}
