/*
 * Base class for bindable models: OnPropertyChanged raises PropertyChanged with the given name,
 * and does nothing when no handler is attached.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.ServiceJobs.Configuration.Models
{
  public class BaseModel : INotifyPropertyChanged
  {

    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
