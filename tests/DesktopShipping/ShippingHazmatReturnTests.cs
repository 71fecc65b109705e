using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Shipping;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.ViewModels;
using PriraVik.Tests.Engines;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.DesktopShipping
{
    /// <summary>
    /// The shipping screen's hazmat, department and returns as the web services engines (033, 034)
    /// send them, to a loopback gateway of the sender's web services account.
    /// </summary>
    public partial class ShippingViewModelTests
    {
        private const string ShipReply = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><ProcessShipmentReply>" +
            "<CompletedShipmentDetail xmlns=\"http://priravik.com/ws/ship/v18\"><CompletedPackageDetails><CompletedPackageDetail><OperationalDetail />" +
            "<TrackingIds><TrackingId><TrackingNumber>794600000077</TrackingNumber></TrackingId></TrackingIds></CompletedPackageDetail></CompletedPackageDetails>" +
            "<OperationalDetail /></CompletedShipmentDetail></ProcessShipmentReply></s:Body></s:Envelope>";

        /// <summary>The screen whose transaction store hands out the engine made from the container.</summary>
        private static Screen OpenWebServices(LoopbackHttps service, Func<IUnityContainer, object> engine)
        {
            var sender = new Sender { Name = "Main", AccountNumber = "123456789", Country = "US" };
            sender.WebServicesMeter = new WebServicesUserCredentials { Account = "123456789", Meter = "998877", Server = ServerType.Custom, Gateway = "https://127.0.0.1:" + service.Port + "/ship" };
            return Open(c =>
            {
                c.RegisterInstance<ICurrentSender>(new CurrentSenderService());
                c.Resolve<ICurrentSender>().SetSender(sender);
                c.RegisterInstance<IWebServiceAccounts>(new WebServiceAccounts());
                c.Resolve<IWebServiceAccounts>().Add(sender.WebServicesMeter);
                c.RegisterInstance<ILocaleService>(new LocaleService());
                c.RegisterInstance(new PriraVik.Shipping.WebServices.Labels.Ship(c, null, c.Resolve<IEventAggregator>()));
                c.RegisterInstance<ITransactionStore>(new Store(engine(c)));
            });
        }

        private static LoopbackHttps Gateway()
        {
            return new LoopbackHttps(r => new[] { "200 OK", "text/xml; charset=utf-8", ShipReply });
        }

        [Fact]
        public void ShipKey_SendsThePopupsHazmatAndTheDepartment() { InOwnDomain("ShipKey_SendsThePopupsHazmatAndTheDepartment"); }

        public static void ShipKey_SendsThePopupsHazmatAndTheDepartment_Run()
        {
            using (var service = Gateway())
            {
                var s = OpenWebServices(service, c => c.Resolve<PriraVik.Shipping.WebServices.Labels.Ship>());
                s.Container.RegisterInstance(Stand<PriraVik.Client.Infrastructure.Authentication.IUser>.Of());
                var saved = new PriraVik.BusinessObjects.HazardousItem { ID = "Ink", UNIdentificationNumber = "1210", ShippingNameOfMaterial = "Printing ink", HazardousClass = "3", Quantity = 8, UnitOfMeasure = PriraVik.BusinessObjects.Enums.HazardousMaterialUnitOfMeasure.OZ };
                s.Container.RegisterInstance(Stand<PriraVik.Client.Infrastructure.DataProviders.IHazMatProvider>.Of(m => new List<PriraVik.BusinessObjects.HazardousItem> { saved }));
                s.Container.RegisterInstance<IHazMatViewModel>(new HazMatViewModel(null, s.Events, s.Container, null, null));
                var popups = new List<PopupViewModelBase>();
                s.Events.GetEvent<OpenPopupWindow>().Subscribe(popups.Add);
                s.ViewModel.SpecialServiceCommand.Execute("HazMat");
                var popup = (HazMatViewModel)Assert.Single(popups);
                var item = popup.HazardousItem;
                item.UNNAType = "UN";
                item.UNIdentificationNumber = "1845";
                item.ShippingNameOfMaterial = "Dry ice";
                item.HazardousClass = "9";
                item.Quantity = 2;
                item.UnitOfMeasure = HazardousMaterialUnitOfMeasure.KILOGRAM;
                popup.AddCommand.Execute(null);
                // A saved item in ounces goes with its unit.
                popup.SelectedItem = saved;
                popup.AddCommand.Execute(null);
                popup.Hazardous.OfferorName = "Ann";
                popup.CloseCommand.Execute(null);
                Recipient(s);
                s.ViewModel.Weight = 2;
                s.ViewModel.Department = "D38";
                ShipKey(s);

                Assert.Equal("Shipment complete", s.ViewModel.ShipmentStatusMessage);
                string body = Assert.Single(service.Requests).Body;
                Assert.Contains("<Units>kg</Units>", body);
                Assert.Contains("<Units>oz</Units>", body);
                Assert.Contains("<Offeror>Ann</Offeror>", body);
                Assert.Contains("<CustomerReferenceType>DEPARTMENT_NUMBER</CustomerReferenceType><Value>D38</Value>", body);
            }
        }

        [Fact]
        public void ShipKey_Abroad_SendsTheCommoditiesValueAndTheDutiesPayor() { InOwnDomain("ShipKey_Abroad_SendsTheCommoditiesValueAndTheDutiesPayor"); }

        public static void ShipKey_Abroad_SendsTheCommoditiesValueAndTheDutiesPayor_Run()
        {
            using (var service = Gateway())
            {
                var s = OpenWebServices(service, c => c.Resolve<PriraVik.Shipping.WebServices.Labels.Ship>());
                s.ViewModel.Countries = new List<Country> { new Country { Code = "US", Name = "United States" }, new Country { Code = "CA", Name = "Canada" } };
                var item = new AddressBookItem { ID = "MAPLE", DutiesAndTaxesAccountNumber = "555666777" };
                item.Address.Company = "Maple";
                item.Address.Address1 = "1 King St";
                item.Address.City = "Toronto";
                item.Address.PostalCode = "M5H1A1";
                item.Address.Country = "CA";
                s.Events.GetEvent<SendAddressToShipEvent>().Publish(item);
                s.Events.GetEvent<PriraVik.BusinessObjects.Shipping.Events.ChangeServiceEvent>().Publish(new PriraVik.BusinessObjects.Shipping.Events.ChangeServicePayload { ServiceType = ServiceType.InternationalPriority });
                s.ViewModel.Weight = 2;
                s.ViewModel.Commodities = new List<PriraVik.BusinessObjects.Commodity> { new PriraVik.BusinessObjects.Commodity { Description = "Books", NumberOfUnits = 4, UnitValue = new PriraVik.BusinessObjects.Money { Amount = 12.5m } } };
                s.ViewModel.InternationalPaymentType = DutyTaxPaymentTypes.BillRecipient;
                ShipKey(s);

                Assert.Equal("Shipment complete", s.ViewModel.ShipmentStatusMessage);
                string body = Assert.Single(service.Requests).Body;
                Assert.Contains("</Commodities><CustomsValue><Amount>50.0</Amount>", body);
                Assert.Contains("<DutiesPayment><PaymentType>RECIPIENT</PaymentType><Payor><ResponsibleParty><AccountNumber>555666777</AccountNumber>", body);
            }
        }

        private static void ShipReturn(Screen s, ReturnType type, params decimal[] weights)
        {
            var form = s.ViewModel.ReturnItem;
            form.Sender.CompanyName = "Customer";
            form.Sender.Address1 = "2 Side St";
            form.Sender.City = "Memphis";
            form.Sender.State = "TN";
            form.Sender.Zip = "38117";
            form.ServiceType = ServiceType.Ground;
            form.ReturnType = type;
            var args = new LANNEVELFormEventArgs { Ship = true, Return = true };
            args.Packages.AddRange(weights.Select(k => new PriraVik.Desktop.Shipping.Models.LANNEVELPackage { Weight = k }));
            s.Events.GetEvent<ProcessLANNEVELEvent>().Publish(args);
        }

        [Fact]
        public void ReturnTag_GoesAsAReturnOfTheTagType() { InOwnDomain("ReturnTag_GoesAsAReturnOfTheTagType"); }

        public static void ReturnTag_GoesAsAReturnOfTheTagType_Run()
        {
            using (var service = Gateway())
            {
                var s = OpenWebServices(service, c => new PriraVik.Shipping.WebServices.ReturnTags.ReturnTag(c));
                // A tag of two packages, whose request would hold one, is refused and sends nothing.
                ShipReturn(s, ReturnType.ReturnTag, 3, 4);
                Assert.Contains("not supported", s.ViewModel.ShipmentStatusMessage);
                Assert.Empty(service.Requests);

                ShipReturn(s, ReturnType.ReturnTag, 3);

                Assert.Equal("Return complete", s.ViewModel.ShipmentStatusMessage);
                Assert.Contains("<ReturnType>PRIRAVIK_TAG</ReturnType>", Assert.Single(service.Requests).Body);
            }
        }

        [Fact]
        public void PrintedReturn_OfTwoPackages_SendsAReturnEachPackage() { InOwnDomain("PrintedReturn_OfTwoPackages_SendsAReturnEachPackage"); }

        public static void PrintedReturn_OfTwoPackages_SendsAReturnEachPackage_Run()
        {
            using (var service = Gateway())
            {
                var s = OpenWebServices(service, c => c.Resolve<PriraVik.Shipping.WebServices.Labels.Ship>());
                s.ViewModel.ReferenceReturn = "R9";
                s.ViewModel.RMAReturn = "RMA7";
                ShipReturn(s, ReturnType.Print, 3, 4);

                Assert.Equal("Return complete", s.ViewModel.ShipmentStatusMessage);
                Assert.Equal(2, service.Requests.Count);
                for (int i = 0; i < 2; i++)
                {
                    Assert.Contains("<ReturnType>PRINT_RETURN_LABEL</ReturnType>", service.Requests[i].Body);
                    Assert.Contains("<Weight><Units>LB</Units><Value>" + (i + 3) + "</Value></Weight>", service.Requests[i].Body);
                    Assert.Contains("<Value>R9</Value>", service.Requests[i].Body);
                    Assert.Contains("<Value>RMA7</Value>", service.Requests[i].Body);
                }
            }
        }
    }
}
