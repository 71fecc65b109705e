/*
 * Edits how one service maps onto domestic and international shipping options, in a popup that
 * starts minimized. Assigning Option resets the popup through Init, then loads each incoming item
 * into the domestic or international ServiceMapping by its type and switches the matching flag on.
 * Reading Option builds a new ServiceOption from the service and whichever mappings are switched
 * on. SaveCommand publishes that snapshot through SaveServiceOptionEvent. ClearCommand calls Init,
 * which rebuilds both mappings over a country list loaded once from ILocationProvider.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Shipping.ServiceAvailability.Configuration.Events;
using PriraVik.Shipping.ServiceAvailability.Configuration.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Input;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.ViewModels
{
    public class EditServiceMappingPopupViewModel : PopupViewModelBase,IEditServiceMappingPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private List<Country> _countries;
        /// <summary>
        /// Init is not called here, so DomesticMapping and InternationalMapping stay null until
        /// Option is assigned a value or ClearCommand runs. The null checks in the Option getter
        /// cover that state.
        /// </summary>
        public EditServiceMappingPopupViewModel(IEditServiceMappingPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Service Mapping", "Service Availability Configuration", "EditSingleServiceMapping", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// The country list is resolved only on the first call and reused after that. Both mappings
        /// are replaced on every call, so earlier edits in them are dropped, and both flags are
        /// switched off.
        /// </summary>
        private void Init()
        {
            if (_countries == null)
            { _countries = _Container.Resolve<ILocationProvider>().Country_Get(); }
            this.DomesticMapping = new ServiceMapping(this._countries);
            this.DomesticMapping.OptionType = Shipping.ServiceAvailability.ServiceOptionType.Domestic;
            this.InternationalMapping = new ServiceMapping(this._countries);
            this.InternationalMapping.OptionType = Shipping.ServiceAvailability.ServiceOptionType.International;
            this.Domestic = false;
            this.International = false;
        }

        #region  SAVECOMMAND

        private ICommand _SaveCommand;

        public ICommand SaveCommand
        {
            get
            {
                if (this._SaveCommand == null)
                {
                    this._SaveCommand = new RelayCommand((param =>
                    {
                       
                          // Option is read here, so the payload is a new ServiceOption built at
                          // save time from the flags and mappings, not the object that was
                          // assigned.
                          _EventAggregator.GetEvent<SaveServiceOptionEvent>().Publish(new SaveServiceOptionPayload() { ServiceOption = Option});
                            this.WindowState = PopupWindowState.Minimized;

                     }), (param => true));
                }
                return this._SaveCommand;
            }
        }

        #endregion

        #region  CLEARCOMMAND

        private ICommand _ClearCommand;

        public ICommand ClearCommand
        {
            get
            {
                if (this._ClearCommand == null)
                {
                    this._ClearCommand = new RelayCommand((param =>
                    {
                        // Resets to the Init state. Service and Caption keep their current values,
                        // because Init does not touch them.
                        this.Init();
                    }), (param => true));
                }
                return this._ClearCommand;
            }
        }

        #endregion


        #region SERVICE

        private ServiceType _Service;
        public ServiceType Service
        {
            get
            {
                return this._Service;
            }
            set
            {
                this._Service = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                // The caption is rebuilt on each set as "Edit Service Mapping - " followed by the
                // service's ToString text.
                this.Caption = "Edit Service Mapping - " + this.Service.ToString();
            }
        }

        public ServiceOption Option
        {
            get
            {
                // For example, Domestic on and International off gives a single entry, the
                // domestic mapping's Option, even when InternationalMapping holds loaded data.
                ServiceOption _Item = new ServiceOption();
                _Item.ServiceType = this.Service;
                if (this.Domestic && this.DomesticMapping != null)
                {
                    _Item.Options.Add(this.DomesticMapping.Option);
                }

                if (this.International && this.InternationalMapping != null)
                {
                    _Item.Options.Add(this.InternationalMapping.Option);
                }

                return _Item;
            }
            set
            {
                // A null value is ignored and the popup keeps its state. Otherwise Init runs first
                // so flags from an earlier option are cleared. Items of any other type are
                // skipped, and when two items share a type the later one wins.
                if (value !=null)
                {
                    this.Init();
                    this.Service = value.ServiceType;
                    if (value.Options != null)
                    {
                        foreach (ServiceOptionItem _OptionItem in value.Options)
                        {
                            if (_OptionItem.Type == Shipping.ServiceAvailability.ServiceOptionType.Domestic)
                            {
                                this.Domestic = true;
                                this.DomesticMapping.Option = _OptionItem;
                            }
                            else if (_OptionItem.Type == Shipping.ServiceAvailability.ServiceOptionType.International)
                            {
                                this.International = true;
                                this.InternationalMapping.Option = _OptionItem;
                            }
                        }
                    }
                }
                
            }
        }
        #endregion

        private bool _International;
        public bool International
        {
            get
            {
                return this._International;
            }
            set
            {
                this._International = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        private bool _Domestic;
        public bool Domestic
        {
            get
            {
                return this._Domestic;
            }
            set
            {
                this._Domestic = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        private ServiceMapping _DomesticMapping;
        public ServiceMapping DomesticMapping
        {
            get
            {
                return this._DomesticMapping;
            }
            set
            {
                this._DomesticMapping = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        private ServiceMapping _InternationalMapping;
        public ServiceMapping InternationalMapping
        {
            get
            {
                return this._InternationalMapping;
            }
            set
            {
                this._InternationalMapping = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
    }
}
