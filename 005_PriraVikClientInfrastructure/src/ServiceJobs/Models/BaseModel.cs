using System.ComponentModel;

namespace PriraVik.Client.Infrastructure.ServiceJobs.Models
{
    /// <summary>
    /// Base of the service job models: raises PropertyChanged for the editors that bind them.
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
