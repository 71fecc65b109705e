/*
 * Supplies the item lists that a rating screen's combo boxes bind to: shipment, rating, payment,
 * payor, weight, currency and drop-off options, freight classes, countries and city lists. The
 * constructor first gives every property an empty collection and then calls LoadCollections, which
 * fills the enum-backed lists from the values of their enums. Service types, package types,
 * countries and the city lists are left empty by this class and only change when items are added
 * or a property is assigned a new collection. Each property setter replaces the whole collection
 * and raises a change notification so bindings pick up the new instance.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Rating.BusinessObjects;
using PriraVik.Rating.BusinessObjects.Controls;
using PriraVik.Rating.BusinessObjects.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ShipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType;
namespace PriraVik.Desktop.Rating.Models
{
    /// <summary>
    /// Derives from BaseModel, which provides the OnPropertyChanged call every setter uses to
    /// announce a replaced collection.
    /// </summary>
    public class RatingScreenComboBoxCollections : BaseModel
    {
        #region Constructors

        /// <summary>
        /// Every collection is created through its setter before LoadCollections runs; that method
        /// adds through the getters, so calling it earlier would hit null collections and throw a
        /// NullReferenceException.
        /// </summary>
        public RatingScreenComboBoxCollections()
        {
            ShipmentTypes = new ObservableCollection<ShipmentType>();
            RatingTypes = new ObservableCollection<RatingType>();
            LTLFreightPayorRoleTypes = new ObservableCollection<FreightPayorRoleType>();
            LTLPaymentTypes = new ObservableCollection<PaymentTypesLTL>();
            ServiceTypes = new ObservableCollection<ServiceType>();
            PackageTypes = new ObservableCollection<Enum>();
            WeightTypes = new ObservableCollection<WeightType>();
            DeclaredValueCurrencyTypes = new ObservableCollection<CurrencyOptions>();
            DropOffTypes = new ObservableCollection<DropOffTypes>();
            Countries = new List<Country>();
            this.RecipientCityState = new SortedObservableCollection<string>();
            this.SenderCityState = new SortedObservableCollection<string>();
            this.QuickQuoteFreightClasses = new SortedObservableCollection<LTLNMFCClassType>();
            this.RecipientCityNames = new List<string>();
            this.SenderCityNames = new List<string>();
            this.FSQCountries = new List<Country>();
            // Runs once per instance, so a new model always starts with freshly filled enum lists
            // rather than sharing them with another screen.
            LoadCollections();
        }

        #endregion // Constructors

        #region Public Properties

        /// <summary>
        /// A List&lt;T&gt; raises no change events, so adding to or removing from this list updates
        /// no binding; only assigning a new list through the setter notifies.
        /// </summary>
        public List<string> RecipientCityNames
        {
            get { return _RecipientCityNames; }
            set
            {
                _RecipientCityNames = value;
                // Inside a property setter the current method is named "set_" plus the property
                // name, so Substring(4) strips those four characters; for example
                // "set_RecipientCityNames" becomes "RecipientCityNames", the name bindings listen
                // for.
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        public List<string> SenderCityNames
        {
            get { return _SenderCityNames; }
            set
            {
                _SenderCityNames = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        /// <summary>
        /// Filled from every LTLNMFCClassType value in LoadCollections; the list kind is the sorted
        /// collection type, so item order comes from that type and not from the order of adding.
        /// </summary>
        public SortedObservableCollection<LTLNMFCClassType> QuickQuoteFreightClasses
        {
            get { return _QuickQuoteFreightClasses; }
            set
            {
                _QuickQuoteFreightClasses = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public ObservableCollection<ShipmentType> ShipmentTypes
        {
            get { return _ShipmentTypes; }          
            set
            {
                _ShipmentTypes = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public ObservableCollection<RatingType> RatingTypes
        {
            get { return _RatingTypes; }
            set
            {
                _RatingTypes = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        public ObservableCollection<FreightPayorRoleType> LTLFreightPayorRoleTypes
        {
            get { return _LTLFreightPayorRoleTypes; }
            set
            {
                _LTLFreightPayorRoleTypes = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        public ObservableCollection<PaymentTypesLTL> LTLPaymentTypes
        {
            get { return _LTLPaymentTypes; }
            set
            {
                _LTLPaymentTypes = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public ObservableCollection<ServiceType> ServiceTypes
        {
            get { return _ServiceTypes; }
            set
            {
                _ServiceTypes = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        /// <summary>
        /// Typed as the Enum base class rather than one enum, so values of more than one enum type
        /// can sit in this list together.
        /// </summary>
        public ObservableCollection<Enum> PackageTypes
        {
            get { return _PackageTypes; }
            set
            {
                _PackageTypes = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        public ObservableCollection<WeightType> WeightTypes
        {
            get { return _WeightTypes; }
            set
            {
                _WeightTypes = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        public ObservableCollection<CurrencyOptions> DeclaredValueCurrencyTypes
        {
            get { return _DeclaredValueCurrencyTypes; }
            set
            {
                _DeclaredValueCurrencyTypes = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        public ObservableCollection<DropOffTypes> DropOffTypes
        {
            get { return _DropOffTypes; }
            set
            {
                _DropOffTypes = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
     
        /// <summary>
        /// Like the other List&lt;T&gt; properties, edits to the list contents are not announced;
        /// assign a new list to refresh a bound combo box.
        /// </summary>
        public List<Country> Countries
        {
            get { return _Countries; }
            set
            {
                _Countries = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Holds a second country list kept apart from Countries, starting empty and changed only
        /// through assignment or direct edits.
        /// </summary>
        public List<Country> FSQCountries
        {
            get { return _FSQCountries; }
            set
            {
                _FSQCountries = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));

            }
        }
        public SortedObservableCollection<string> RecipientCityState
        {
            get { return _RecipientCityState; }
            set
            {
                _RecipientCityState = value;
                 // nameof yields the same "RecipientCityState" string that the Substring(4)
                 // pattern produces in the other setters, without reflection.
                 OnPropertyChanged(nameof(RecipientCityState));
            }
        }
        public SortedObservableCollection<string> SenderCityState
        {
            get { return _SenderCityState; }
            set
            {
                _SenderCityState = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        #endregion // Public Properties

        #region Private Methods

        /// <summary>
        /// Enum.GetValues returns values ordered by their unsigned numeric value, so each unsorted
        /// combo box lists its options in numeric order, not in declaration order.
        /// </summary>
        private void LoadCollections()
        {
            foreach (LTLNMFCClassType type in Enum.GetValues(typeof(LTLNMFCClassType)))
            {
                // The Contains check skips any value already in the list, so a repeated enum value
                // or a repeated pass adds nothing twice.
                if (!QuickQuoteFreightClasses.Contains(type)) QuickQuoteFreightClasses.Add(type);
            }

            foreach (WeightType type in Enum.GetValues(typeof(WeightType)))
            {
                if (!WeightTypes.Contains(type)) WeightTypes.Add(type);
            }

            // The currency, drop-off and payor-role loops add every value without a Contains
            // check, so each value in those enums appears once per pass.
            foreach (CurrencyOptions type in Enum.GetValues(typeof(CurrencyOptions)))
            {
                DeclaredValueCurrencyTypes.Add(type);
            }

            foreach (DropOffTypes type in Enum.GetValues(typeof(DropOffTypes)))
            {
                // Inside this class the name DropOffTypes in DropOffTypes.Add is the property
                // holding the collection, while typeof(DropOffTypes) above still names the enum.
                DropOffTypes.Add(type);
            }

            foreach (FreightPayorRoleType type in Enum.GetValues(typeof(FreightPayorRoleType)))
            {
                LTLFreightPayorRoleTypes.Add(type);
            }

            foreach (PaymentTypesLTL type in Enum.GetValues(typeof(PaymentTypesLTL)))
            {
                if (!LTLPaymentTypes.Contains(type)) LTLPaymentTypes.Add(type);
            }

            foreach (RatingType type in Enum.GetValues(typeof(RatingType)))
            {
                if (!RatingTypes.Contains(type)) RatingTypes.Add(type);
            }

            // ShipmentType here is the alias declared in the using directives, so it is the enum
            // from the rating enums namespace and not any other type of that name in the imported
            // namespaces.
            foreach (ShipmentType type in Enum.GetValues(typeof(ShipmentType)))
            {
                if (!ShipmentTypes.Contains(type)) ShipmentTypes.Add(type);
            }
        }

        #endregion // Private Methods

        #region Private Members

        /// <summary>
        /// Backing fields for the properties above; none are set here, so they only get values
        /// through the property setters.
        /// </summary>
        List<string> _RecipientCityNames;
        List<string> _SenderCityNames;
        SortedObservableCollection<LTLNMFCClassType> _QuickQuoteFreightClasses;
        ObservableCollection<ShipmentType> _ShipmentTypes;
        ObservableCollection<RatingType> _RatingTypes;
        ObservableCollection<FreightPayorRoleType> _LTLFreightPayorRoleTypes;
        ObservableCollection<PaymentTypesLTL> _LTLPaymentTypes;
        ObservableCollection<ServiceType> _ServiceTypes;
        ObservableCollection<Enum> _PackageTypes;
        ObservableCollection<WeightType> _WeightTypes;
        ObservableCollection<CurrencyOptions> _DeclaredValueCurrencyTypes;
        ObservableCollection<DropOffTypes> _DropOffTypes;
        List<Country> _Countries;
        List<Country> _FSQCountries;
        SortedObservableCollection<string> _RecipientCityState;
        SortedObservableCollection<string> _SenderCityState;

        #endregion // Private Members
    }
}
