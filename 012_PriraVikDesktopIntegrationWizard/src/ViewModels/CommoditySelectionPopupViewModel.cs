using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Views;
using Unity;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels
{
    public interface ICommoditySelectionPopupViewModel : IViewModel { }

    /// <summary>
    /// Popup of the add-commodities batch action: lists the saved commodities of the user, their
    /// groups and the site; OK puts the checked ones, in shipping form, into the shared
    /// IBatchCommoditiesCollection. OK and Cancel both publish CommoditySelectedEvent, which
    /// releases the waiting action.
    /// </summary>
    public class CommoditySelectionPopupViewModel : PopupViewModelBase, ICommoditySelectionPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;

        public CommoditySelectionPopupViewModel(ICommoditySelectionPopupView view, IEventAggregator eventaggregator, IUnityContainer container)
            : base(view, container, "Select Commodities", Models.ModuleName.Name, "CommoditySelection")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            Commodities = new ObservableCollection<SelectedCommoditiy>();
            int? userId = null;
            List<int> groups = new List<int>();
            IUser user = _Container.IsRegistered<IUser>() ? _Container.Resolve<IUser>() : null;
            if (user != null && user.IsAuthenticated)
            {
                userId = user.UserId;
                groups.AddRange(user.Groups.Where(g => g.GroupId.HasValue).Select(g => g.GroupId.Value));
            }
            foreach (PriraVik.BusinessObjects.Commodity c in _Container.Resolve<ICommodityProvider>().Get(userId, groups, true))
                Commodities.Add(new SelectedCommoditiy() { Commodity = c });
        }

        public ObservableCollection<SelectedCommoditiy> Commodities { get; private set; }

        /// <summary>
        /// Puts a saved commodity in the form the shipment's international section holds.
        /// </summary>
        public static PriraVik.BusinessObjects.Shipping.Commodity ToShipping(PriraVik.BusinessObjects.Commodity c)
        {
            PriraVik.BusinessObjects.Shipping.Commodity s = new PriraVik.BusinessObjects.Shipping.Commodity();
            s.ID = c.ID;
            s.Description = c.Description;
            s.MarksAndNumbers = c.MarksAndNumbers;
            s.PartNumber = c.PartNumber;
            s.HarmonizedCode = c.HarmonizedCode;
            s.CountryOfManufacture = c.CountryOfManufacture;
            if (c.ExportLicenseInfo != null)
            {
                s.ExportLicenseNumber = c.ExportLicenseInfo.LicenseNumber;
                s.ExportLicenseExpireDate = c.ExportLicenseInfo.ExpireDate;
            }
            PriraVik.BusinessObjects.Shipping.UnitOfMeasure uom = PriraVik.BusinessObjects.Shipping.UnitOfMeasure.NONE;
            Enum.TryParse(PriraVik.BusinessObjects.EnumNames.MemberName(c.UnitsOfMeasure), out uom);
            s.UnitsOfMeasure = uom;
            s.NumberOfUnits = c.NumberOfUnits;
            s.UnitValue = new PriraVik.BusinessObjects.Shipping.Money();
            s.CustomsValue = new PriraVik.BusinessObjects.Shipping.Money();
            if (c.UnitValue != null)
            {
                s.UnitValue.Amount = c.UnitValue.Amount;
                s.CustomsValue.Amount = c.UnitValue.Amount * (decimal)c.NumberOfUnits;
            }
            s.ItemWeight = new PriraVik.BusinessObjects.Shipping.Weights();
            if (c.ItemWeight != null)
                s.ItemWeight.Weight = c.ItemWeight.Weight;
            return s;
        }

        private RelayCommand _OKCommand;
        public ICommand OKCommand
        {
            get
            {
                if (_OKCommand == null)
                    _OKCommand = new RelayCommand(param =>
                    {
                        IBatchCommoditiesCollection p = _Container.Resolve<IBatchCommoditiesCollection>();
                        p.SelectedCommodities = Commodities.Where(c => c.Selected).Select(c => ToShipping(c.Commodity)).ToList();
                        p.Populated = true;
                        Close();
                    }, param => true);
                return _OKCommand;
            }
        }

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand(param => Close(), param => true);
                return _CancelCommand;
            }
        }

        private void Close()
        {
            WindowState = PopupWindowState.Closed;
            _EventAggregator.GetEvent<CommoditySelectedEvent>().Publish("CommoditySelected");
        }
    }
}
