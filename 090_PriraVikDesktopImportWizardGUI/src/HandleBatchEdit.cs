// The listener that the bootstrapper registers under IHandleBatchEdit and resolves at start. It
// answers an import request (ImportRequested, published by the database screens and 078) by
// opening the saved import templates for the data type to import.
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.ImportWizard.GUI.ViewModels;
using Unity;

namespace PriraVik.Desktop.ImportWizard.GUI
{
    public interface IHandleBatchEdit { }

    public class HandleBatchEdit : IHandleBatchEdit
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;

        public HandleBatchEdit(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _EventAggregator.GetEvent<ImportRequested>().Subscribe(ShowImports, true);
        }

        private void ShowImports(ImportEvent e)
        {
            IntegrationMainPopupViewModel vm = _Container.Resolve<IntegrationMainPopupViewModel>();
            vm.ImportEventData = e;
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }
    }
}
