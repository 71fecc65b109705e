/*
 * Backs a popup form for a NAFTA certificate of origin, holding producer address, authorized
 * signatory and net-cost choices as bindable properties that raise PropertyChanged. The
 * NaftaCertificateOfOrigin property links the form to the business object: its setter spreads an
 * existing certificate across the fields and matches country and state codes against the Countries
 * and States lists, and its getter builds a new certificate from the fields on every read.
 * Choosing a Country runs LoadStateList, which refills States from StateList and decides whether
 * the state can be typed freely. Closing publishes the built certificate through the event
 * aggregator, cancelling only hides the popup, and clearing resets the form inputs.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.Views;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// NAFTA Certificate Of Origin View Model
    /// </summary>
    public class NaftaCertificateOfOrignViewModel : PopupViewModelBase, INaftaCertificateOfOrignViewModel
    {
        #region Class Attributes

        /// <summary>
        /// Countries
        /// </summary>
        private List<Country> _Countries;
        
        // EventAggregator
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;

        //States
        private ObservableCollection<State> _States;

        //States Editable
        private Boolean _StateEditable;

        /// <summary>
        /// Country
        /// </summary>
        private Country _Country;

        /// <summary>
        /// State
        /// </summary>
        private State _State;

        //States Property
        private List<State> _StateList;

        #region Producer Class Attributes

        /// <summary>
        /// Producer address fields; the certificate getter copies them into a NaftaAddress and the
        /// setter fills them back, while Country and State are held separately as objects and
        /// exchanged with the certificate as codes.
        /// </summary>
        private string _Contact;

        private string _Company;

        private string _Address1;

        private string _Address2;

        private string _City;

        private string _Zip;

        /// <summary>
        /// Holds just the number text; the TaxID object around it is rebuilt by the certificate
        /// getter, and only its Number is read back by the setter.
        /// </summary>
        private string _EIN;

        /// <summary>
        /// The producer declaration choice, one of the values offered in Producers; it travels on
        /// the certificate as ProducerType, apart from the producer address.
        /// </summary>
        private NAFTAProducer _Producer;

        #endregion

        #region Signatory Class Attributes

        /// <summary>
        /// Signatory values are kept as plain strings; fax and telephone become Phone objects only
        /// when the certificate is read, and turn back into strings through CleanString when one is
        /// loaded.
        /// </summary>
        private string _SignatoryCompany;

        private string _SignatoryContact;

        private string _SignatoryTitle;

        private string _SignatoryTelephone;

        private string _SignatoryFax;

        #endregion

        #region NetCost Class Attributes

        /// <summary>
        /// Current net-cost selections; the constructor starts each at NONE, which is also the
        /// first entry of its option list.
        /// </summary>
        private NAFTAPreferenceCriterion _PreferenceCriterion;

        private NAFTACommodityProducer _CommodityProducer;

        private NAFTANetCost _NetCost;

        private ObservableCollection<NAFTAPreferenceCriterion> _PreferenceCriterions;

        private ObservableCollection<NAFTACommodityProducer> _CommodityProducers;

        private ObservableCollection<NAFTANetCost> _NetCosts;

        /// <summary>
        /// Copied to and from the certificate unchanged; the constructor starts both at the time
        /// the view model is built.
        /// </summary>
        private DateTime _NetCostBeginDate;

        private DateTime _NetCostEndDate;

        /// <summary>
        /// Held as a Country object for binding but exchanged with the certificate as its Code; the
        /// certificate setter matches that code against Countries.
        /// </summary>
        private Country _NetCostCountryOfOrigin;

        #endregion

        #region Collections Attributes

        /// <summary>
        /// Options for the producer declaration drop-down, filled once in the constructor.
        /// </summary>
        private ObservableCollection<NAFTAProducer> _Producers;

        #endregion

        #region Commands

        /// <summary>
        /// Each command is created on first read and cached, so the view always gets the same
        /// instance; every can-execute delegate returns true, so no command ever disables its
        /// button.
        /// </summary>
        private RelayCommand _ClearCommand;

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                                                     (param) => 
                                                     {
                                                         this.Clear();
                                                     },
                                                     (param) => 
                                                     {
                                                         return true;
                                                     }
                                                    );
                }
                return _ClearCommand;
            }
        }

        private RelayCommand _CloseCommand;

        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(
                                                     (param) => 
                                                     {
                                                         // The popup is collapsed before publishing; the
                                                         // payload comes from the NaftaCertificateOfOrigin
                                                         // getter, so subscribers receive a newly built
                                                         // certificate and not a live link to these fields.
                                                         base.WindowState = PopupWindowState.Collapsed;
                                                         _eventaggregator.GetEvent<UpdateNafataEvent>().Publish(this.NaftaCertificateOfOrigin);
                                                     },
                                                     (param) => 
                                                     {
                                                         return true;
                                                     }
                                                    );
                }
                return _CloseCommand;
            }
        }

        private RelayCommand _CancelCommand;

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                                                     (param) =>
                                                     {
                                                         // Cancel only hides the popup: nothing is published
                                                         // and the fields keep their edits.
                                                         base.WindowState = PopupWindowState.Collapsed;
                                                     },
                                                     (param) =>
                                                     {
                                                         return true;
                                                     }
                                                    );
                }
                return _CancelCommand;
            }
        }

        #endregion

        #region Focusers

        private Boolean _focusProducer;

        /// <summary>
        /// Each Focus flag only stores its value and raises PropertyChanged under its own name,
        /// giving the view one bindable flag per input; nothing else happens on set.
        /// </summary>
        public Boolean FocusProducer
        {
            get { return _focusProducer; }
            set 
            { 
                _focusProducer = value;
                OnPropertyChanged("FocusProducer");
            }
        }

        private Boolean _focusContact;

        public Boolean FocusContact
        {
            get { return _focusContact; }
            set
            {
                _focusContact = value;
                OnPropertyChanged("FocusContact");
            }
        }

        private Boolean _focusCompany;

        public Boolean FocusCompany
        {
            get { return _focusCompany; }
            set
            {
                _focusCompany = value;
                OnPropertyChanged("FocusCompany");
            }
        }

        private Boolean _focusAddress1;

        public Boolean FocusAddress1
        {
            get { return _focusAddress1; }
            set
            {
                _focusAddress1 = value;
                OnPropertyChanged("FocusAddress1");
            }
        }

        private Boolean _focusAddress2;

        public Boolean FocusAddress2
        {
            get { return _focusAddress2; }
            set
            {
                _focusAddress2 = value;
                OnPropertyChanged("FocusAddress2");
            }
        }

        private Boolean _focusCity;

        public Boolean FocusCity
        {
            get { return _focusCity; }
            set 
            { 
                _focusCity = value;
                OnPropertyChanged("FocusCity");
            }
        }

        private Boolean _focusCountry;

        public Boolean FocusCountry
        {
            get { return _focusCountry; }
            set 
            { 
                _focusCountry = value;
                OnPropertyChanged("FocusCountry");
            }
        }

        private Boolean _focusPostalCode;

        public Boolean FocusPostalCode
        {
            get { return _focusPostalCode; }
            set 
            { 
                _focusPostalCode = value;
                OnPropertyChanged("FocusPostalCode");
            }
        }

        private Boolean _focusState;

        public Boolean FocusState
        {
            get { return _focusState; }
            set 
            { 
                _focusState = value;
                OnPropertyChanged("FocusState");
            }
        }

        private Boolean _focusEIN;

        public Boolean FocusEIN {
            get { return _focusEIN; }
            set 
            { 
                _focusEIN = value;
                OnPropertyChanged("FocusEIN");
            }
        }

        private Boolean _focusCompanySignature;

        public Boolean FocusCompanySignature {
            get { return _focusCompanySignature; }
            set 
            {
                _focusCompanySignature = value;
                OnPropertyChanged("FocusCompanySignature");
            }
        }

        private Boolean _focusContactSignature;

        public Boolean FocusContactSignature {
            get { return _focusContactSignature; }
            set 
            { 
                _focusContactSignature = value;
                 OnPropertyChanged("FocusContactSignature");
            }
        }

        private Boolean _focusTitleSignature;

        public Boolean FocusTitleSignature {
            get { return _focusTitleSignature; }
            set 
            { 
                _focusTitleSignature = value;
                OnPropertyChanged("FocusTitleSignature");
            }
        }

        private Boolean _focusTelephoneSignature;

        public Boolean FocusTelephoneSignature {
            get { return _focusTelephoneSignature; }
            set 
            { 
                _focusTelephoneSignature = value;
                OnPropertyChanged("FocusTelephoneSignature");
            }
        }

        private Boolean _focusFaxSignature;

        public Boolean FocusFaxSignature {
            get { return _focusFaxSignature; }
            set 
            { 
                _focusFaxSignature = value;
                OnPropertyChanged("FocusFaxSignature");
            }
        }
        #endregion

        #endregion

        #region Properties
        /// <summary>
        /// Option lists for the drop-downs; the constructor fills each with a fixed set of enum
        /// values, NONE first.
        /// </summary>
        public ObservableCollection<NAFTANetCost> NetCosts
        {
            get
            {
                return _NetCosts;
            }
            set
            {
                _NetCosts = value;
                OnPropertyChanged("NetCosts");
            }
        }

        public ObservableCollection<NAFTACommodityProducer> CommodityProducers
        {
            get
            {
                return _CommodityProducers;
            }
            set
            {
                _CommodityProducers = value;
                OnPropertyChanged("CommodityProducers");
            }
        }

        public ObservableCollection<NAFTAPreferenceCriterion> PreferenceCriterions
        {
            get
            {
                return _PreferenceCriterions;
            }
            set
            {
                _PreferenceCriterions = value;
                OnPropertyChanged("PreferenceCriterions");
            }
        }

        public NAFTANetCost NetCost
        {
            get
            {
                return _NetCost;
            }
            set
            {
                _NetCost = value;
                OnPropertyChanged("NetCost");
            }
        }

        public NAFTACommodityProducer CommodityProducer
        {
            get
            {
                return _CommodityProducer;
            }
            set
            {
                _CommodityProducer = value;
                OnPropertyChanged("CommodityProducer");
            }
        }

        public NAFTAPreferenceCriterion PreferenceCriterion
        {
            get
            {
                return _PreferenceCriterion;
            }
            set
            {
                _PreferenceCriterion = value;
                OnPropertyChanged("PreferenceCriterion");
            }
        }

        public NAFTACertificateOfOrigin NaftaCertificateOfOrigin
        {
            get
            {
                // Every read builds a new certificate, so two reads return different objects and
                // later form edits do not alter one already handed out; IsEnabled is always set to
                // true.
                NAFTACertificateOfOrigin naftaCertificateOfOrigin = new NAFTACertificateOfOrigin();
                naftaCertificateOfOrigin.IsEnabled = true;
                naftaCertificateOfOrigin.Origin = new NaftaAuthorizedSignature();
                naftaCertificateOfOrigin.Producer = new NaftaAddress();

                #region Try

                // Any exception while filling is swallowed, and the certificate is returned with
                // only the values assigned before the failure; the Origin and Producer objects
                // created above mean those parts are never null in the result.
                try
                {
                    #region Signatory

                    naftaCertificateOfOrigin.Origin.Company = this.SignatoryCompany;
                    naftaCertificateOfOrigin.Origin.Contact = this.SignatoryContact;
                    naftaCertificateOfOrigin.Origin.Fax = new Phone(this.SignatoryFax);
                    naftaCertificateOfOrigin.Origin.Telephone = new Phone(this.SignatoryTelephone);
                    naftaCertificateOfOrigin.Origin.Title = this.SignatoryTitle;

                    #endregion

                    #region Producer

                    naftaCertificateOfOrigin.Producer.Address1 = this.Address1;
                    naftaCertificateOfOrigin.Producer.Address2 = this.Address2;
                    naftaCertificateOfOrigin.Producer.City = this.City;
                    naftaCertificateOfOrigin.Producer.Company = this.Company;
                    naftaCertificateOfOrigin.Producer.Contact = this.Contact;
                    // Country and State are optional: when either is null, the matching code on
                    // the address is not assigned.
                    if (this.Country != null)
                        naftaCertificateOfOrigin.Producer.Country = this.Country.Code;
                    naftaCertificateOfOrigin.Producer.EIN = new TaxID();
                    // The producer's tax ID is always sent as an employer identification number.
                    naftaCertificateOfOrigin.Producer.EIN.Type = TaxIDType.EmployerIdentificationNumber;
                    naftaCertificateOfOrigin.Producer.EIN.Number = this.EIN;
                    if (this.State != null)
                        naftaCertificateOfOrigin.Producer.State = this.State.Code;
                    naftaCertificateOfOrigin.Producer.Zip = this.Zip;
                    // The view model's Producer property is the declaration choice and lands in
                    // ProducerType, while the certificate's Producer is the address filled above.
                    naftaCertificateOfOrigin.ProducerType = this.Producer;

                    #endregion

                    #region Net-Cost

                    naftaCertificateOfOrigin.CommodityProducer = this.CommodityProducer;
                    naftaCertificateOfOrigin.PreferenceCriterion = this.PreferenceCriterion;
                    naftaCertificateOfOrigin.NetCost = this.NetCost;
                    if (NetCostCountryOfOrigin != null)
                    {
                        naftaCertificateOfOrigin.NetCostCountryOfOrigin = this.NetCostCountryOfOrigin.Code;
                    }
                    // Both dates are copied whatever NetCost is set to; the getter does not look
                    // at NetCost to decide.
                    naftaCertificateOfOrigin.NetCostBeginDate = this.NetCostBeginDate;
                    naftaCertificateOfOrigin.NetCostEndDate = this.NetCostEndDate;
                    #endregion

                }
                #endregion

                #region Catch

                catch (Exception)
                {
                }

                #endregion



                    return naftaCertificateOfOrigin;
            }
            // Expects a non-null certificate; Origin and Producer are each optional, and a null
            // part leaves its matching fields untouched.
            set
            {
                //Signatory
                if ( value.Origin != null)
                {
                    this.SignatoryCompany = value.Origin.Company;
                    this.SignatoryContact = value.Origin.Contact;
                    // CleanString is called on Fax and Telephone directly, so when Origin is
                    // present both phone objects are expected to be non-null.
                    this.SignatoryFax = value.Origin.Fax.CleanString();
                    this.SignatoryTelephone = value.Origin.Telephone.CleanString();
                    this.SignatoryTitle = value.Origin.Title;
                }

                //Producer
                    this.Producer = value.ProducerType;

                // ProducerType has already been copied even without an address; everything from
                // here on, including the net-cost choices and dates, is restored only when
                // Producer is non-null, and Producer.EIN must then be non-null as well.
                if (value.Producer != null)
                {
                    this.Address1 = value.Producer.Address1;
                    this.Address2 = value.Producer.Address2;
                    this.City = value.Producer.City;
                    this.Company = value.Producer.Company;
                    this.Contact = value.Producer.Contact;
                    this.EIN = value.Producer.EIN.Number;
                    this.Zip = value.Producer.Zip;

                    //Net Cost
                    this.CommodityProducer = value.CommodityProducer;
                    this.PreferenceCriterion = value.PreferenceCriterion;
                    this.NetCost = value.NetCost;


                    this.NetCostBeginDate = value.NetCostBeginDate;
                    this.NetCostEndDate = value.NetCostEndDate;

                    try
                    {
                        // Single throws when the code matches no country or more than one, and the
                        // catch then clears Country. Because Country is set
                        // first, its setter rebuilds _States before the State lookup below runs.
                        this.Country = _Countries.Single(k => k.Code == value.Producer.Country);
                    }
                    catch (Exception)
                    {
                        // Setting Country to null skips LoadStateList, so States still holds
                        // whatever list was loaded earlier, and the State lookup below searches
                        // that list.
                        this.Country = null;
                    }

                    try
                    {
                        // When Country matched, LoadStateList has just selected the Select
                        // placeholder whose Code is "", so an empty state code reselects it, and a
                        // code not in the list throws and leaves State on the placeholder.
                        // Example: with States = [Select, CA, TX], code "TX" selects TX, while
                        // "ZZ" leaves Select. If States was never loaded, Single throws on the
                        // null source and State also stays unchanged.
                        this.State = _States.Single(k => k.Code == value.Producer.State);
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        // Unlike the producer country, a failed match here leaves
                        // NetCostCountryOfOrigin at its previous value instead of clearing it.
                        this.NetCostCountryOfOrigin = _Countries.Single(k => k.Code == value.NetCostCountryOfOrigin);
                    }
                    catch (Exception)
                    {
                    }


                }



            }
        }

        public DateTime NetCostBeginDate
        {
            get
            {
                return _NetCostBeginDate;
            }
            set
            {
                _NetCostBeginDate = value;
                OnPropertyChanged("NetCostBeginDate");
            }
        }

        public DateTime NetCostEndDate
        {
            get
            {
                return _NetCostEndDate;
            }
            set
            {
                _NetCostEndDate = value;
                OnPropertyChanged("NetCostEndDate");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resets signatory and producer inputs to empty strings and NONE and sets Country, State
        /// and NetCostCountryOfOrigin to null; CommodityProducer, PreferenceCriterion, NetCost and
        /// both dates keep their current values.
        /// </summary>
        private void Clear()
        {
            // FocusStart goes to false here and back to true at the end, so the final assignment
            // is a change from false to true even if it was true before Clear.
            base.FocusStart = false;

            //Authority 
            SignatoryCompany = "";
            SignatoryContact = "";
            SignatoryFax = "";
            SignatoryTelephone = "";
            SignatoryTitle = "";

            //Producer
            Producer = NAFTAProducer.NONE;
            Address1 = "";
            Address2 = "";
            City = "";
            Company = "";
            Contact = "";
            EIN = "";
            Zip = "";
            try
            {
                // A null Country does not run LoadStateList, so after a clear States keeps the
                // previous country's entries and StateEditable keeps its last value.
                Country = null;
            }
            catch (Exception)
            {
            }
            try
            {
                State = null;
            }
            catch (Exception)
            {
            }

            // Net Cost
            try
            {
                NetCostCountryOfOrigin = null;
            }catch (Exception)
            {
            }
            base.FocusStart = true;
        }

        #region States

        /// <summary>
        /// States
        /// </summary>
        public List<State> StateList
        {
            // All states across countries; LoadStateList filters this list by CountryCode, so it
            // must be non-null before any Country with a non-empty code is assigned.
            get
            {
                return _StateList;
            }
            set
            {
                _StateList = value;
                OnPropertyChanged("StateList");
            }
        }


        /// <summary>
        /// State
        /// </summary>
        public State State
        {
            // The selected state; LoadStateList points it at its Select placeholder whenever it
            // finds states for the chosen country.
            get
            {
                return _State;
            }
            set
            {
                _State = value;
                OnPropertyChanged("State");
            }
        }
        #endregion

        /// <summary>
        /// Contact
        /// </summary>
        [Description("Contact")]
        public string Contact
        {
            get
            {
                return _Contact;
            }
            set
            {
                _Contact = value;
                OnPropertyChanged("Contact");
            }
        }

        /// <summary>
        /// Company
        /// </summary>
        [Description("Company")]
        public string Company
        {
            get
            {
                return _Company;
            }
            set
            {
                _Company = value;
                OnPropertyChanged("Company");
            }
        }

        /// <summary>
        /// Address 1
        /// </summary>
        [Description("Address 1")]
        public string Address1
        {
            get
            {
                return _Address1;
            }
            set
            {
                _Address1 = value;
                OnPropertyChanged("Address1");
            }
        }

        /// <summary>
        /// Address 2
        /// </summary>
        [Description("Address 2")]
        public string Address2
        {
            get
            {
                return _Address2;
            }
            set
            {
                _Address2 = value;
                OnPropertyChanged("Address2");
            }
        }

        /// <summary>
        /// City
        /// </summary>
        [Description("City")]
        public string City
        {
            get
            {
                return _City;
            }
            set
            {
                _City = value;
                OnPropertyChanged("City");
            }
        }

        /// <summary>
        /// Postal Code
        /// </summary>
        [Description("Postal Code")]
        public string Zip
        {
            get
            {
                return _Zip;
            }
            set
            {
                _Zip = value;
                OnPropertyChanged("Zip");
            }
        }

        /// <summary>
        /// EIN
        /// </summary>
        [Description("Employer Identification Number")]
        public string EIN
        {
            get
            {
                return _EIN;
            }
            set
            {
                _EIN = value;
                OnPropertyChanged("EIN");
            }
        }

        /// <summary>
        /// Producer
        /// </summary>
        [Description("NAFTA Producer")]
        public NAFTAProducer Producer
        {
            get
            {
                return _Producer;
            }
            set
            {
                _Producer = value;
                OnPropertyChanged("Producer");
            }
        }

        public string SignatoryCompany
        {
            get
            {
                return _SignatoryCompany;
            }
            set
            {
                _SignatoryCompany = value;
                OnPropertyChanged("SignatoryCompany");
            }
        }

        public string SignatoryContact
        {
            get
            {
                return _SignatoryContact;
            }
            set
            {
                _SignatoryContact = value;
                OnPropertyChanged("SignatoryContact");
            }
        }

        public string SignatoryTitle
        {
            get
            {
                return _SignatoryTitle;
            }
            set
            {
                _SignatoryTitle = value;
                OnPropertyChanged("SignatoryTitle");
            }
        }

        public string SignatoryTelephone
        {
            get
            {
                return _SignatoryTelephone;
            }
            set
            {
                _SignatoryTelephone = value;
                OnPropertyChanged("SignatoryTelephone");
            }
        }

        public string SignatoryFax
        {
            get
            {
                return _SignatoryFax;
            }
            set
            {
                _SignatoryFax = value;
                OnPropertyChanged("SignatoryFax");
            }
        }

        #region Decorationd

        /// <summary>
        /// Countries
        /// </summary>
        public List<Country> Countries
        {
            // Source for both country drop-downs and for the Code matches in the certificate
            // setter; the constructor starts it as an empty list.
            get
            {
                return _Countries;
            }
            set
            {
                _Countries = value;
                OnPropertyChanged("Countries");
            }
        }

        //States
        public ObservableCollection<State> States {
            // Holds the chosen country's states after LoadStateList runs; that method clears and
            // refills the existing collection in place instead of going through this setter.
            get
            {
                return _States;
            }
            set
            {
                _States = value;
                OnPropertyChanged("States");
            }
        }

        /// <summary>
        /// StateEditable
        /// </summary>
        public Boolean StateEditable
        {
            // Set by LoadStateList: true when there is no usable country code or the country has
            // no states in StateList, false when there are states to pick from.
            get
            {
                return _StateEditable;
            }
            set
            {
                _StateEditable = value;
                OnPropertyChanged("StateEditable");
            }
        }

        /// <summary>
        /// Country
        /// </summary>
        public Country Country
        {
            get
            {
                return _Country;
            }
            // The field is stored before LoadStateList runs because that method filters by the
            // Country property, which must already return the new value; a null value skips the
            // reload entirely.
            set
            {
                _Country = value;
                OnPropertyChanged("Country");
                if(value != null)
                {
                    LoadStateList(value.Code);
                } 
            }
        }

        public Country NetCostCountryOfOrigin
        {
            get
            {
                return _NetCostCountryOfOrigin;
            }
            set
            {
                _NetCostCountryOfOrigin = value;
                OnPropertyChanged("NetCostCountryOfOrigin");
            }
        }

        #endregion

        #endregion

        #region Events

        #endregion

        #region Constructor

        /// <summary>
        /// The base call passes fixed name strings and starts the popup in the Collapsed state.
        /// </summary>
        public NaftaCertificateOfOrignViewModel(INaftaCertificateOfOriginView view, IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            :base (view, container, "NAFTA Certificate of Origin", "Shipping", "NaftaCertificateOfOrigin", PopupWindowState.Collapsed)
        {
            Countries = new List<Country>();
            _eventaggregator = eventAggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;

            #region Producers
            // The order of these Add calls is the order each drop-down shows; NONE comes first in
            // each list and is also the initial selection set further down.
            Producers = new ObservableCollection<NAFTAProducer>();
            Producers.Add(NAFTAProducer.NONE);
            Producers.Add(NAFTAProducer.Same);
            Producers.Add(NAFTAProducer.Unknown);
            Producers.Add(NAFTAProducer.AvailableToCustomsOnRequest);
            Producers.Add(NAFTAProducer.AttachedProducersList);
            Producers.Add(NAFTAProducer.Other);
            #endregion

            #region CommodityProducers
            CommodityProducers = new ObservableCollection<NAFTACommodityProducer>();
            CommodityProducers.Add(NAFTACommodityProducer.NONE);
            CommodityProducers.Add(NAFTACommodityProducer.Yes);
            CommodityProducers.Add(NAFTACommodityProducer.No1);
            CommodityProducers.Add(NAFTACommodityProducer.No2);
            CommodityProducers.Add(NAFTACommodityProducer.No3);
            #endregion

            #region PreferenceCriterions
            PreferenceCriterions = new ObservableCollection<NAFTAPreferenceCriterion>();
            PreferenceCriterions.Add(NAFTAPreferenceCriterion.NONE);
            PreferenceCriterions.Add(NAFTAPreferenceCriterion.C);
            PreferenceCriterions.Add(NAFTAPreferenceCriterion.D1);
            PreferenceCriterions.Add(NAFTAPreferenceCriterion.D2);
            PreferenceCriterions.Add(NAFTAPreferenceCriterion.E);
            PreferenceCriterions.Add(NAFTAPreferenceCriterion.B);
            PreferenceCriterions.Add(NAFTAPreferenceCriterion.F);
            PreferenceCriterions.Add(NAFTAPreferenceCriterion.A);
            #endregion

            #region NetCosts
            NetCosts = new ObservableCollection<NAFTANetCost>();
            NetCosts.Add(NAFTANetCost.NONE);
            NetCosts.Add(NAFTANetCost.No);
            NetCosts.Add(NAFTANetCost.NC);
            NetCosts.Add(NAFTANetCost.NCPlusDateRange);
            #endregion

            //States
            StateList = new List<State>();
            // StateList is assigned just above because this assignment runs LoadStateList; if the
            // new Country's Code is null or empty, that call only sets StateEditable to true and
            // leaves States empty.
            this.Country = new Country();

            //Producer
            Contact = "";
            Company = "";
            Address1 = "";
            Address2 = "";
            City = "";
            Country = new Country();
            State = new State();
            Zip = "";
            EIN = "";
            Producer = PriraVik.BusinessObjects.Shipping.NAFTAProducer.NONE;

            //Authority
            SignatoryCompany = "";
            SignatoryContact = "";
            SignatoryTitle = "";
            SignatoryTelephone = "";
            SignatoryFax = "";

            //NetCost
            CommodityProducer = NAFTACommodityProducer.NONE;
            PreferenceCriterion = NAFTAPreferenceCriterion.NONE;
            NetCost = NAFTANetCost.NONE;
            // Starts as a blank Country object rather than null, so the certificate getter copies
            // its Code onto the certificate.
            NetCostCountryOfOrigin = new Country();
            // DateTime.Now includes the time of day, so both dates start at the moment of
            // construction, not at midnight.
            NetCostBeginDate = DateTime.Now;
            NetCostEndDate = DateTime.Now;

        }

        public ObservableCollection<NAFTAProducer> Producers
        {
            get
            {
                return _Producers;
            }
            set
            {
                _Producers = value;
                OnPropertyChanged("Producers");
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds States for the current Country. With no country or an empty code, the list
        /// stays empty and StateEditable becomes true. Otherwise, matching states from StateList
        /// are added sorted by Code, and if any are found, a Select placeholder with an empty Code
        /// is put at index 0 and selected, and StateEditable becomes false. Example: StateList
        /// holds TX and CA for code US; choosing US gives [Select, CA, TX] with Select chosen, and
        /// a country with no entries gives an empty list with StateEditable true.
        /// </summary>
        private void LoadStateList(string code)
        {
            // The collection is created on the first call and reused afterwards, so views bound to
            // it see the clear and the re-adds through its change events.
            if (_States == null)
                _States = new ObservableCollection<State>();
            _States.Clear();
            if (Country == null)
                this.StateEditable = true;
            else if (Country.Code == null || Country.Code == "")
                this.StateEditable = true;
            else
            {
                foreach (State state in StateList.Where<State>(k => k.CountryCode == Country.Code).OrderBy<State, string>(k => k.Code))
                {
                    _States.Add(state);
                }

                // The placeholder is added only when real states exist, so an empty list stays
                // empty and the count test below still tells whether the country has states.
                if (_States.Count > 0)
                {
                    State state1 = new BusinessObjects.State();
                    state1.Code = "";
                    state1.Name = "Select";
                    _States.Insert(0, state1);
                    // Selecting the placeholder drops any state chosen for the previous country.
                    this.State = state1;

                }
                if (_States.Count == 0)
                    this.StateEditable = true;
                else
                    this.StateEditable = false;
            }
        }
    }
}
