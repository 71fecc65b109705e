using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Base of the shipping screen models: raises PropertyChanged for a named property.
    /// </summary>
    [Serializable]
    public class BaseModel : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
