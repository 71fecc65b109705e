/*
 * Backs a read-only popup listing SmartPost package types with their minimum and maximum weights.
 * The constructor creates the collection and fills it with four fixed rows written in code.
 * Nothing is loaded from a provider, and nothing here changes the rows afterwards.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Reflection;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Rating.Events;
using PriraVik.Desktop.Rating.Views;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Rating.ViewModels
{
    public class SmartPostRateLimitPopupViewModel : PopupViewModelBase, ISmartPostRateLimitPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private ObservableCollection<SmartPostPackageView> _SPRateLimits;

        public SmartPostRateLimitPopupViewModel(
            ISmartPostRateLimitPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "PriraVik SmartPost® Rate Limits", "Rates", "SmartPostRateLimitsScreen")
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            // The collection must exist before LoadSmartPostPkgTypes runs, because that method
            // only appends to it.
            this.SPRateLimits = new ObservableCollection<SmartPostPackageView>();
            this.LoadSmartPostPkgTypes();
        }


        public ObservableCollection<SmartPostPackageView> SPRateLimits
        {
            get
            {
                return this._SPRateLimits;
            }
            set
            {
                this._SPRateLimits = value;
                // Substring(4) strips "set_" from the setter's name, so the change notification
                // names "SPRateLimits".
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }


        /// <summary>
        /// Rows appear in this order; a second call would append the same four rows again.
        /// </summary>
        private void LoadSmartPostPkgTypes()
        {
            SPRateLimits.Add(new SmartPostPackageView() { Package_Type = "Media Mail", Minimum_Weight = "0.01 lbs", Maximum_Weight = "70.00 lbs" });
            SPRateLimits.Add(new SmartPostPackageView() { Package_Type = "Parcel Select", Minimum_Weight = "1.00 lbs", Maximum_Weight = "70.00 lbs" });
            SPRateLimits.Add(new SmartPostPackageView() { Package_Type = "Presorted Bound Printed Matter", Minimum_Weight = "0.01 lbs", Maximum_Weight = "15.00 lbs" });
            SPRateLimits.Add(new SmartPostPackageView() { Package_Type = "Presorted Standard Mail (Parcel Select < 1 lb)", Minimum_Weight = "0.01 lbs", Maximum_Weight = "0.99 lbs" });
        }

        /// <summary>
        /// A value type, so each added row is a copy. The weights are display strings with units,
        /// such as "70.00 lbs", and need parsing before any numeric comparison.
        /// </summary>
        public struct SmartPostPackageView
        {
            public string Package_Type { get; set; }
            public string Minimum_Weight { get; set; }
            public string Maximum_Weight { get; set; }
        }
    }
}
