using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Tracking
{
    /// <summary>
    /// Base of the tracking models that screens bind: raises PropertyChanged when a setter calls
    /// OnPropertyChanged.
    /// </summary>
    [Serializable]
    public class BaseModel : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
