using PriraVik.Client.Infrastructure;
using System.ComponentModel;

namespace PELVAVIO.Shipping.IntegrationInteraction.Models
{

    /// <summary>
    /// Base class for displaying ViewModels.
    /// </summary>
    public class BaseModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Event raised when a property has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            // The null check skips raising when nothing is subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }


    /// <summary>
    /// Shared busy flag: true from the moment a batch run is published until its BatchComplete
    /// arrives, so a second trigger does nothing meanwhile.
    /// </summary>
    public class BatchShippingAutoProcessFlag : IBatchShippingAutoProcessFlag
    {
        public bool ProcessingShipments { get; set; }
        public BatchShippingAutoProcessFlag()
        {
            ProcessingShipments = false;
        }
    }
}
