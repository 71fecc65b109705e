/*
 * Implements ITNTImportExpressManagerWizard by opening a popup. ShowImportWizard resolves a
 * MultiselectPopupViewModel from the Unity container and publishes it through the OpenPopupWindow
 * event, so displaying it is left to whatever handles that event. Both dependencies arrive through
 * the constructor.
 */
using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure.Events;

using PriraVik.Desktop.GUI.PELVAVIO.Import.ViewModels;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PriraVik.Desktop.GUI.PELVAVIO.Import.Services
{
    public class ShowImportView : ITNTImportExpressManagerWizard
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        public ShowImportView(IEventAggregator eventaggregator, IUnityContainer container)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
        }
        public void ShowImportWizard()
        {
            var PopUpBody = _Container.Resolve<MultiselectPopupViewModel>();
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(PopUpBody);
        }
    }
}
