/*
 * Base class for models that report property changes; subclasses call OnPropertyChanged with a
 * property name from their setters.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable]
    [XmlTypeAttribute(Namespace = "PELVAVIO.Shipping.BusinessObjects.BaseModel")]
    public class BaseModel : System.ComponentModel.INotifyPropertyChanged
    {
        #region Events
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // The event fires only when at least one handler is attached, so a model with no
            // subscriber raises nothing and does not throw.
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
