using System.Linq;
using System.ComponentModel;

namespace PELVAVIO.Shipping.Database.GUI.Models
{
    //We inherit from INotifyPropertyChanged to be notified if any of our classes public properites changes!
    public class BaseModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Base class that raises PropertyChanged so WPF bindings refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>	
        /// Propertys the changed
        /// </summary>	
        /// <param name="propertyname">The propertyname.</param>	
        protected void OnPropertyChanged(string propertyname)
        {
            //This event is called with each property change to auto update the model!
            //It merely requires the property name as a paramter.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyname));
        }
    } 
}
