namespace PriraVik.Data.SQLProvider.Models
{
    using System.ComponentModel;

    /// <summary>
    /// Base of the batch models (ScreenBatchInformation) that this module builds from 006's Models folder:
    /// raises PropertyChanged for the screens that bind them.
    /// </summary>
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
