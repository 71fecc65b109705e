using System.Windows.Threading;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.AddressVerification.Events;
using PriraVik.Desktop.AddressVerification.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.AddressVerification.Services
{
    /// <summary>
    /// Opens CheckAddressPopupViewModel for the address on the UI thread and waits, keeping the
    /// dispatcher running, until the popup publishes AddressFormClosedEvent for its job.
    /// </summary>
    public class AddressDisplayService : IAddressDisplayService
    {
        private readonly IEventAggregator _EventAggregator;
        private readonly IUnityContainer _Container;

        public AddressDisplayService(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
        }

        public AddressCheckerSelected Show(Address address, AddressVerificationMatchType directionalAccuracy, AddressVerificationMatchType streetAccuracy)
        {
            // A caller on a worker thread gets the popup built and shown on the UI thread, and
            // waits there for its answer.
            Dispatcher ui = System.Windows.Application.Current.Dispatcher;
            if (!ui.CheckAccess()) return ui.Invoke(() => Show(address, directionalAccuracy, streetAccuracy));

            ICheckAddressPopupViewModel vm = _Container.Resolve<ICheckAddressPopupViewModel>();
            AddressCheckerSelected result = new AddressCheckerSelected() { Status = AddressVerificationSelection.Cancel };
            DispatcherFrame frame = new DispatcherFrame();

            AddressFormClosedEvent closed = _EventAggregator.GetEvent<AddressFormClosedEvent>();
            System.Action<AddressFormClosedPayload> onClosed = p =>
            {
                result.Status = p.Status;
                result.Address = p.Address;
                frame.Continue = false;
            };
            closed.Subscribe(onClosed, ThreadOption.PublisherThread, true, p => p != null && p.JobID == vm.JobID);

            vm.Address = address;
            vm.WindowState = PopupWindowState.Normal;
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish((PopupViewModelBase)vm);
            vm.CheckAddress(address, directionalAccuracy, streetAccuracy);

            Dispatcher.PushFrame(frame);
            closed.Unsubscribe(onClosed);
            return result;
        }
    }
}
