using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Models
{
    /// <summary>
    /// Base of the rating models that the rating screen binds: raises PropertyChanged when a
    /// setter calls OnPropertyChanged.
    /// </summary>
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
