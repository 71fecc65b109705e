/*
 * Pairs a shipping box with a Selected flag for a package list. Only Selected raises
 * PropertyChanged, and Size is rebuilt from Box on every read as display text.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using Unity;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels
{
    public class SelectedPackage : INotifyPropertyChanged
    {
        private bool _Selected = false;


        public bool Selected
        {
            get { return _Selected; }
            set
            {
                _Selected = value;
                // The name passed must match the property name exactly, or WPF bindings on
                // Selected will not refresh.
                OnPropertyChanged("Selected");
            }
        }
        private BoxItem _Box;
        public BoxItem Box
        {
            get { return _Box; }
            set
            {
                _Box = value;
            }
        }
        public string Size
        {
            get
            {
                // No box, or a Length of zero or less, gives an empty string; Length 10, Width 8,
                // Height 4 gives "10 x 8 x 4 " followed by the units text.
                if (_Box == null)
                    return "";
                else
                {
                    string sztxt = "";
                    if (_Box.Length > 0)
                        sztxt = _Box.Length.ToString() + " x " + _Box.Width.ToString() + " x " + _Box.Height.ToString() + " " + _Box.Units.ToString();
                    return sztxt;
                }
            }
        }


        #region [ INotifyPropertyChanged Members ]

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The event is null when nothing has subscribed, so this check avoids a
            // NullReferenceException.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Constructor for class SelectedPackage
        /// </summary>
        public SelectedPackage()
        {
        }

        #endregion
    }
}
