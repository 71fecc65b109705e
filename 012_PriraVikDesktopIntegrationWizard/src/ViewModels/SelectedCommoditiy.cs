/*
 * Pairs a Commodity with a selection flag for data binding, raising PropertyChanged only when
 * Selected is set, so bindings refresh on selection but not when Commodity is replaced.
 */
using PriraVik.BusinessObjects;
using System.ComponentModel;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels
{
    public class SelectedCommoditiy : INotifyPropertyChanged
    {
        private bool _Selected = false;
        private Commodity _Commodity = null;

        public bool Selected
        {
            get { return _Selected; }
            set
            {
                _Selected = value;
                // Fires on every set, even when the new value equals the old one.
                OnPropertyChanged("Selected");
            }
        }
        public Commodity Commodity
        {
            get { return _Commodity; }
            set {  _Commodity = value; }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Nothing is raised when no handler is subscribed.
            if (null != PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
