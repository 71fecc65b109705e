using System.ComponentModel;

namespace PriraVik.Desktop.ImportWizard.GUI.Models
{
    /// <summary>
    /// Base for models that raise PropertyChanged by name. Nothing fires while no handler is
    /// attached.
    /// </summary>
    public class BaseModel : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;
        //Fire the property changed event
        protected void OnPropertyChanged(string propertyName)
        {
            //Fire Property Change for each
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
