/*
 * Opens the consignment number ranges popup: Show resolves a
 * PELVAVIOConsignmentNumbersPopupViewModel from the container and publishes it through
 * OpenPopupWindow on the calling thread.
 */
using PELVAVIO.Shipping.Database.GUI.ViewModels;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Regions;
using PriraVik.Client.Infrastructure.Events;
using PELVAVIO.Shipping.Database.GUI.Views;
using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Languages.Resources;


namespace PELVAVIO.Shipping.Database.GUI.Services
{
    public class ShowConsignment : PELVAVIO.Shipping.BusinessObjects.Services.IShowConsignmentView
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;

        public ShowConsignment(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
        }

        public void Show()
        {
           // Resolving the view model runs its constructor, which already loads the ranges from
           // the provider before the popup is published.
           var view = _Container.Resolve<PELVAVIOConsignmentNumbersPopupViewModel>();
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(view);

        }

    }
}
