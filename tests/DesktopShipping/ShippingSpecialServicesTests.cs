using System.Collections.Generic;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Shipping.ViewModels;
using Unity;
using Xunit;

namespace PriraVik.Tests.DesktopShipping
{
    /// <summary>
    /// The Ship tab's delivery instructions, one rate and saved size, and the freight tab's e-mailed documents as 033 sends
    /// them, to a loopback gateway of the sender's web services account.
    /// </summary>
    public partial class ShippingViewModelTests
    {
        [Fact]
        public void ShipKey_SendsTheTypedDeliveryInstructions() { InOwnDomain("ShipKey_SendsTheTypedDeliveryInstructions"); }

        public static void ShipKey_SendsTheTypedDeliveryInstructions_Run()
        {
            using (var service = Gateway())
            {
                var s = OpenWebServices(service, c => c.Resolve<PriraVik.Shipping.WebServices.Labels.Ship>());
                Recipient(s);
                s.ViewModel.Weight = 2;
                // What the F3021 box binds.
                s.ViewModel.ShipmentSpecialServices.Services.DeliveryInstructions.Instructions = "Side door";
                ShipKey(s);

                Assert.Contains("<DeliveryInstructions>Side door</DeliveryInstructions>", Assert.Single(service.Requests).Body);
            }
        }

        [Fact]
        public void ShipKey_SendsOneRateAndThePickedSavedSize() { InOwnDomain("ShipKey_SendsOneRateAndThePickedSavedSize"); }

        public static void ShipKey_SendsOneRateAndThePickedSavedSize_Run()
        {
            using (var service = Gateway())
            {
                var box = new PriraVik.BusinessObjects.DimensionItem { ID = "Box", Length = 12, Width = 10, Height = 8 };
                var s = OpenWebServices(service, c =>
                {
                    c.RegisterInstance(PriraVik.Tests.ScreenJobs.Stand<PriraVik.Client.Infrastructure.DataProviders.IDimensionProvider>.Of(m => new List<PriraVik.BusinessObjects.DimensionItem> { box }));
                    return c.Resolve<PriraVik.Shipping.WebServices.Labels.Ship>();
                });
                Recipient(s);
                s.ViewModel.Weight = 2;
                s.ViewModel.OneRateEnabled = true;
                // What rdOneRate and cboDimensionsDatabase bind.
                s.ViewModel.OneRate = true;
                s.ViewModel.SelectedDimensionItem = Assert.Single(s.ViewModel.DimensionList);
                ShipKey(s);

                string body = Assert.Single(service.Requests).Body;
                Assert.Contains("PRIRAVIK_ONE_RATE", body);
                Assert.Contains("<Length>12</Length>", body);
            }
        }

        [Fact]
        public void LTLTab_EmailDocumentsBox_SendsTheBillOfLadingByEmail() { InOwnDomain("LTLTab_EmailDocumentsBox_SendsTheBillOfLadingByEmail"); }

        public static void LTLTab_EmailDocumentsBox_SendsTheBillOfLadingByEmail_Run()
        {
            using (var service = Gateway())
            {
                var s = OpenWebServices(service, c => c.Resolve<PriraVik.Shipping.WebServices.Labels.Ship>());
                s.Container.RegisterInstance<ILTLEmailDocumentsPopupViewModel>(new LTLEmailDocumentsPopupViewModel(null, s.Events, s.Container, null, null));
                var popups = new List<PopupViewModelBase>();
                s.Events.GetEvent<OpenPopupWindow>().Subscribe(popups.Add);
                Recipient(s);
                var vm = s.ViewModel;
                vm.TabLTLSelected = true;
                vm.LTLServiceType = ServiceType.PriraVikFreightEconomy;
                vm.LTLLineItem.Weight = 500;
                vm.AddLTLLineItemCommand.Execute(null);
                vm.CurrentSender.LTLAccountNumber = "700700700";
                // The chkEmailDocs box.
                vm.OnCheckedCommand.Execute("EmailDocuments");
                var popup = (LTLEmailDocumentsPopupViewModel)Assert.Single(popups);
                popup.EmailDocuments.BOL = true;
                popup.EmailDocuments.RecipientEmail = "dock@acme.test";
                popup.CloseCommand.Execute(null);
                ShipKey(s);

                string body = Assert.Single(service.Requests).Body;
                Assert.Contains("<DispositionType>EMAILED</DispositionType>", body);
                Assert.Contains("dock@acme.test", body);
            }
        }
    }
}
