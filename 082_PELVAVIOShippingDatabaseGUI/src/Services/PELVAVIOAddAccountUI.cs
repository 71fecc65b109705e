/*
 * Opens the address edit popup for entering a sender during a new install. AddSender resolves the
 * edit view model and an ILocationProvider from the container, fills the country list, and marks
 * the model as a clone for a new install in the Global scope. It then publishes the model through
 * OpenPopupWindow. The constructor only stores its injected services.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Behaviors;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Search;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Languages;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Windows;
using PELVAVIO.Shipping.Database.GUI.Models;
using PELVAVIO.Shipping.Database.GUI.ViewModels;
using PELVAVIO.Shipping.Database.GUI.Views;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;
namespace PELVAVIO.Shipping.Database.GUI.Services
{
    public class PELVAVIOAddAccountUI : ITNTAddAccountUI
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        public void AddSender()
        {
            

            PELVAVIOAddressEditViewModel ViewModel = _Container.Resolve<PELVAVIOAddressEditViewModel>();
            ViewModel.PELVAVIOAddressType = BusinessObjects.Enums.PELVAVIOAddressTypes.Sender;
            ILocationProvider location = _Container.Resolve<ILocationProvider>();
            // A missing location provider stops the action with a localized exception before any
            // popup is published.
            if (location == null)
                throw new Exception(PriraVik.Languages.Resources.Resources.CountryProviderMissing);
            List<PriraVik.BusinessObjects.Country> countries = location.Country_Get();
            // The entry at index 0 has an empty code and no zip/city lookup, so the first item in
            // the list is a prompt rather than a real country.
            countries.Insert(0, new PriraVik.BusinessObjects.Country() { Code = "", Name = PELVAVIODatabaseProvider.SelectCountry, ZipCityLookup = false });

            ViewModel.Countries = countries;
    
            ViewModel.Clone = true;
  
            // The new address is placed in the Global scope; the ID -42 is fixed here.
            ViewModel.DatabaseUserType = new DatabaseType() { ID = -42, SelectedType = DatabaseTypes.Global};

            ViewModel.IsNewInstall = true;
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(ViewModel);

            ViewModel.PELVAVIOAddressType = BusinessObjects.Enums.PELVAVIOAddressTypes.Sender;
        }

        public PELVAVIOAddAccountUI(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
    }
}
