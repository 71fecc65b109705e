/*
 * Holds the hazardous-material details of a shipment as a bindable model: contact and signatory
 * text, two flags, and a list of hazardous items. Each setter stores its value and then calls
 * OnPropertyChanged with the property's name, so bound views refresh. CloneObject builds an
 * independent copy whose item list is rebuilt from per-item clones.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping;


namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// With this attribute, TypeDescriptor.GetConverter returns HazMatConverter for this type.
    /// </summary>
    [TypeConverter(typeof(HazMatConverter))]
    public class Hazardous : BaseModel
    {
        private string _Telephone;
        private string _OfferorName;
        private string _SignatoryName;
        private bool _PrintOP900;
        private bool _IsEnabled;
        private string _PackageQuantityAndType;
        private ObservableCollection<PriraVik.BusinessObjects.Shipping.HazardousItem> _Items;

        public Hazardous()
        {
            // A new instance starts with an empty collection and empty strings, not nulls, so
            // callers and CloneObject can use them straight away.
            Items = new ObservableCollection<PriraVik.BusinessObjects.Shipping.HazardousItem>();
            Telephone = "";
            OfferorName = "";
            SignatoryName = "";
            PackageQuantityAndType = "";
        }

        public bool IsEnabled
        {
            get
            {
                return _IsEnabled;
            }
            set
            {
                // There is no equality check, so assigning the same value still raises a
                // notification.
                _IsEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        public string PackageQuantityAndType
        {
            get
            {
                return _PackageQuantityAndType;
            }
            set
            {
                _PackageQuantityAndType = value;
                OnPropertyChanged("PackageQuantityAndType");
            }
        }

        public bool PrintOP900
        {
            get
            {
                return _PrintOP900;
            }
            set
            {
                _PrintOP900 = value;
                OnPropertyChanged("PrintOP900");
            }
        }

        public string SignatoryName
        {
            get
            {
                return _SignatoryName;
            }
            set
            {
                _SignatoryName = value;
                OnPropertyChanged("SignatoryName");
            }
        }

        public string OfferorName
        {
            get
            {
                return _OfferorName;
            }
            set
            {
                _OfferorName = value;
                OnPropertyChanged("OfferorName");
            }
        }

        public string Telephone
        {
            get
            {
                return _Telephone;
            }
            set
            {
                _Telephone = value;
                OnPropertyChanged("Telephone");
            }
        }


        /// <summary>
        /// Replacing the whole collection raises "Items". Adding to or removing from the current
        /// collection raises only its own CollectionChanged. CloneObject enumerates this
        /// collection, so it must not be null when cloning.
        /// </summary>
        public ObservableCollection<PriraVik.BusinessObjects.Shipping.HazardousItem> Items
        {
            get
            {
                return this._Items;
            }
            set
            {
                this._Items = value;
                OnPropertyChanged("Items");
            }
        }



        public Hazardous CloneObject()
        {
            var haz = new Hazardous();

            // The copy fills its own new collection with each item's CloneObject result, keeping
            // the source order, rather than sharing this collection.
            foreach (var item in this.Items)
            {
                haz.Items.Add(item.CloneObject());
            }
            // Each assignment goes through a setter, so the new object raises a notification for
            // every property it copies.
            haz.Telephone = this.Telephone;
            haz.OfferorName = this.OfferorName;
            haz.SignatoryName = this.SignatoryName;
            haz.PrintOP900 = this.PrintOP900;
            haz.IsEnabled = this.IsEnabled;
            haz.PackageQuantityAndType = this.PackageQuantityAndType;

            return haz;
        }
    }
}
