/*
 * Backs a popup for editing up to 25 extended key values of an ExtendedInformation object. Callers
 * fill ExtendedKeyProperties with one entry per key, in key order, and may replace
 * IntegrationExtendedInformation and GroupBoxHeaderText before showing the popup. Save copies each
 * entry's ExtendedKeyValue by position into Key1 to Key25 of that object, publishes it through
 * UpdateExtendedInformationEvent on the event aggregator, and then closes the popup. Cancel only
 * closes it. The popup starts in the Closed state, so code outside this class has to open it.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Views;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.Models;
using PriraVik.Desktop.Shipping.Views;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class IntegrationExtendedKeysPopupViewModel : PopupViewModelBase, IIntegrationExtendedKeysPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private ObservableCollection<ExtendedKeyProperty> _ExtendedKeyProperties;
        private string _GroupBoxHeaderText;
        private RelayCommand _CancelCommand;
        private ExtendedInformation _IntegrationExtendedInformation;
        private RelayCommand _SaveCommand;

        /// <summary>
        /// The base call passes fixed strings and starts the popup closed. The collection and the
        /// ExtendedInformation instance are created empty here, so Save has something to read and
        /// write even if a caller never assigns them.
        /// </summary>
        public IntegrationExtendedKeysPopupViewModel(IIntegrationExtendedKeysPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view,container,"Extended Key Fields","Shipping","ExtendedKeyFields",PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _ExtendedKeyProperties = new ObservableCollection<ExtendedKeyProperty>();
            _IntegrationExtendedInformation = new ExtendedInformation();
        }

        /// <summary>
        /// Position matters: the entry at index n is written to Key(n+1) on save. Replacing the
        /// whole collection raises a change notification. Items added to the existing collection
        /// rely on the collection's own notifications.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<PriraVik.Desktop.Shipping.Models.ExtendedKeyProperty> ExtendedKeyProperties
        {
            get { return _ExtendedKeyProperties; }
            set { _ExtendedKeyProperties = value; OnPropertyChanged("ExtendedKeyProperties"); }
        }


        /// <summary>
        /// Caption text for the group box. It is null until a caller sets it.
        /// </summary>
        public string GroupBoxHeaderText
        {
            get { return _GroupBoxHeaderText; }
            set { _GroupBoxHeaderText = value; OnPropertyChanged("GroupBoxHeaderText"); }
        }

        /// <summary>
        /// Created on first access and cached, so bindings always see the same command instance. It
        /// can always execute.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (this._CancelCommand == null)
                {
                    // Closing is the only action: nothing is published, values already typed into
                    // ExtendedKeyProperties stay in the collection, and
                    // IntegrationExtendedInformation keeps whatever it held.
                    this._CancelCommand = new RelayCommand(param => { this.WindowState = PopupWindowState.Closed; }, 
                        param => true);
                }

                return _CancelCommand;
            }
        }

        /// <summary>
        /// The object that Save writes into and publishes. If a new instance is assigned before
        /// Save, the keys go into that instance, not the one created in the constructor.
        /// </summary>
        public ExtendedInformation IntegrationExtendedInformation
        {
            get { return _IntegrationExtendedInformation; }
            set { _IntegrationExtendedInformation = value; OnPropertyChanged("IntegrationExtendedInformation"); }
        }

        /// <summary>
        /// Created once on first access and can always execute. Copying, publishing and closing
        /// happen in that order on every execution.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (this._SaveCommand == null)
                {
                    this._SaveCommand = new RelayCommand(param =>
                        {
                            // Each check guards one index, so a short list never reads past its
                            // end. Example: with three entries only Key1, Key2 and Key3 are
                            // overwritten, and Key4 to Key25 keep their earlier values. Entries at
                            // index 25 or later are never copied.
                            if (ExtendedKeyProperties.Count > 0)
                            {
                                IntegrationExtendedInformation.Key1 = this.ExtendedKeyProperties[0].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 1)
                            {
                                IntegrationExtendedInformation.Key2 = this.ExtendedKeyProperties[1].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 2)
                            {
                                IntegrationExtendedInformation.Key3 = this.ExtendedKeyProperties[2].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 3)
                            {
                                IntegrationExtendedInformation.Key4 = this.ExtendedKeyProperties[3].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 4)
                            {
                                IntegrationExtendedInformation.Key5 = this.ExtendedKeyProperties[4].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 5)
                            {
                                IntegrationExtendedInformation.Key6 = this.ExtendedKeyProperties[5].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 6)
                            {
                                IntegrationExtendedInformation.Key7 = this.ExtendedKeyProperties[6].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 7)
                            {
                                IntegrationExtendedInformation.Key8 = this.ExtendedKeyProperties[7].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 8)
                            {
                                IntegrationExtendedInformation.Key9 = this.ExtendedKeyProperties[8].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 9)
                            {
                                IntegrationExtendedInformation.Key10 = this.ExtendedKeyProperties[9].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 10)
                            {
                                IntegrationExtendedInformation.Key11 = this.ExtendedKeyProperties[10].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 11)
                            {
                                IntegrationExtendedInformation.Key12 = this.ExtendedKeyProperties[11].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 12)
                            {
                                IntegrationExtendedInformation.Key13 = this.ExtendedKeyProperties[12].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 13)
                            {
                                IntegrationExtendedInformation.Key14 = this.ExtendedKeyProperties[13].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 14)
                            {
                                IntegrationExtendedInformation.Key15 = this.ExtendedKeyProperties[14].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 15)
                            {
                                IntegrationExtendedInformation.Key16 = this.ExtendedKeyProperties[15].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 16)
                            {
                                IntegrationExtendedInformation.Key17 = this.ExtendedKeyProperties[16].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 17)
                            {
                                IntegrationExtendedInformation.Key18 = this.ExtendedKeyProperties[17].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 18)
                            {
                                IntegrationExtendedInformation.Key19 = this.ExtendedKeyProperties[18].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 19)
                            {
                                IntegrationExtendedInformation.Key20 = this.ExtendedKeyProperties[19].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 20)
                            {
                                IntegrationExtendedInformation.Key21 = this.ExtendedKeyProperties[20].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 21)
                            {
                                IntegrationExtendedInformation.Key22 = this.ExtendedKeyProperties[21].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 22)
                            {
                                IntegrationExtendedInformation.Key23 = this.ExtendedKeyProperties[22].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 23)
                            {
                                IntegrationExtendedInformation.Key24 = this.ExtendedKeyProperties[23].ExtendedKeyValue;
                            }
                            if (ExtendedKeyProperties.Count > 24)
                            {
                                IntegrationExtendedInformation.Key25 = this.ExtendedKeyProperties[24].ExtendedKeyValue;
                            }

                            // Publishing comes after every key has been copied, so the published
                            // object already carries the new values. The popup closes only after
                            // the publish call returns.
                            this._EventAggregator.GetEvent<UpdateExtendedInformationEvent>().Publish(IntegrationExtendedInformation);
                            this.WindowState = PopupWindowState.Closed;
                        }, 
                        param => true);
                }

                return _SaveCommand;
            }
        }
    }
}
