/*
 * Opens the address book lookup popup for a caller that wants an address picked. DisplaySearchForm
 * resolves the lookup view model and copies the address type, country code, screen ID and shipment
 * flags onto it. It then publishes the model through OpenPopupWindow via the resolved IDispatcher,
 * so it returns without waiting for the user. The one-argument overload passes an empty screen ID
 * and country and false for every flag. LoadAddressBookOnStart reads the matching profile setting.
 */
using System;
using PriraVik.Client.Infrastructure.Services;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.BusinessObjects;

using PriraVik.Client.Infrastructure.Events;
using PriraVik.Languages.Resources;

using PELVAVIO.Shipping.Database.GUI.ViewModels;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.Database.GUI.Services
{
    public class SearchAddressServices : ITNTAddressBookLookup
    {
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;

        public SearchAddressServices(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {



            this._securityRegistry = securityRegistry;
            this._container = container;
            this._eventaggregator = eventaggregator;
            this._logger = logger;
        }

        /// <summary>
        /// DisplaySearchForm
        /// </summary>
        /// <param name="addressType">PELVAVIOAddressTypes</param>
        /// <param name="ScreenID">string</param>
        /// <param name="CountryCode">string</param>
        public void DisplaySearchForm(PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes addressType, string ScreenID, string CountryCode, bool IsSenderUKNational = false, bool IsReturns = false, bool IsGroupShipment = false)
        {
            PELVAVIOAddressesLookupPopupViewModel pop = _container.Resolve<PELVAVIOAddressesLookupPopupViewModel>();
            pop.LoadAddressBookOnStart = LoadAddressBookOnStart();
            pop.CountryCode = CountryCode;
            pop.AddressType = addressType;
            pop.ScreenName = ScreenID;
            // The one ScreenID string serves as the screen name, the requesting module GUID and
            // the requesting screen GUID.
            pop.RequestingModuleGUID = ScreenID;
            pop.RequestingScreenGUID = ScreenID;
            pop.IsSenderUKNational = IsSenderUKNational;
            pop.IsReturns = IsReturns;
            pop.LoadAddressBookOnStart = true;

            pop.IsGroupShipment = IsGroupShipment;
            IDispatcher dispatcher = _container.Resolve<IDispatcher>();
            // The view model is built and filled on the calling thread; only the publish step is
            // queued on the dispatcher.
            dispatcher.BeginInvoke(
                new Action(() => {
                    this._eventaggregator.GetEvent<OpenPopupWindow>().Publish(pop);

                }), null);
        }

        /// <summary>
        /// DisplaySearchForm
        /// </summary>
        /// <param name="addressType">PELVAVIOAddressTypes</param>
        public void DisplaySearchForm(PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes addressType)
        {
            DisplaySearchForm(addressType, "", "", false, false, false);
        }
        /// <summary>
        /// LoadAddressBookOnStart
        /// </summary>
        /// <returns>bool</returns>
        private bool LoadAddressBookOnStart()
        {

            var  profile = _container.Resolve<IProfileSettingsService>();
            // The stored value is read only when the profile item is enabled; otherwise the answer
            // defaults to true. For example, enabled and stored false gives false, while disabled
            // gives true whatever is stored.
            if (profile.ProfileItemEnabled(SettingsKeys.AddressBook_LoadOnStartup))
            {
                bool value = profile.ProfileGetBool(SettingsKeys.AddressBook_LoadOnStartup);
                return value;
            }

            return true;
        }

    }

}
