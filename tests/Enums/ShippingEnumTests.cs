using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.Rating.WebServices;
using PriraVik.Rating.WebServices.WebRate;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;
using LocalDatabase = PriraVik.Tests.DataProviders.LocalDatabase;
using ShippingProviderTests = PriraVik.Tests.DataProviders.ShippingProviderTests;
using RatingShipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType;

namespace PriraVik.Tests.Enums
{
    /// <summary>
    /// Shipping names the screens and engines set under another version's spelling reach the
    /// first commit's conversions and stored text as the member they mean.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class ShippingEnumTests
    {
        private readonly SettingsFolderFixture _folder;

        public ShippingEnumTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        /// <summary>
        /// The profile screens' defaults (060): your packaging, no signature required.
        /// </summary>
        [Fact]
        public void ProfileDefaultsReachTheRateRequestAsTheCarriersCodes()
        {
            Shipment s = Engines.RatingWebServicesTests.GroundShipment();
            s.PackageType = PackageTypes.YourPackaging;
            s.Packages[0].SpecialServices.SignatureOptions.IsEnabled = true;
            s.Packages[0].SpecialServices.SignatureOptions.SignatureType = SignatureTypes.NoSignatureRequired;
            WebServicesAccount account = new WebServicesAccount { AccountNumber = "123456789", Meter = "998877", UserKey = "key", UserPassword = "pw" };

            RateRequest request = new WebServicesRateRequestBuilder().CreateRateRequest(account, s);

            Assert.Equal("YOUR_PACKAGING", request.RequestedShipment.PackagingType);
            Assert.Equal(SignatureOptionType.NO_SIGNATURE_REQUIRED, request.RequestedShipment.RequestedPackageLineItems[0].SpecialServicesRequested.SignatureOptionDetail.OptionType);
        }

        /// <summary>
        /// The profile stores the shipment-type visibility by its description (025's choices);
        /// the rates screen's profile handler offers the small-package type for it, the one the
        /// screen's package checks compare with.
        /// </summary>
        [Fact]
        public void SmallPackageVisibilityOffersTheSmallPackageShipmentType()
        {
            var collections = new RatingScreenComboBoxCollections();
            var profile = new List<ProfileItem> { new ProfileItem { Key = "General-DefaultShipmentTypeVisibility-20160412", Behaviour = Behaviours.Visible, AllowedBehaviours = new[] { Behaviours.Visible, Behaviours.Editable }, Value = "Small Package" } };
            var handler = new ProfileSettingsHandler(new UnityContainer(), new EventAggregator());
            handler.InitializeHandler(new ShipmentLite(), new RatingScreenInformation(), profile, collections);

            handler.ApplyGeneralProfileSettings(new ObservableCollection<RatingPackage>());

            Assert.Equal(RatingShipmentType.Package, Assert.Single(collections.ShipmentTypes));
        }

        /// <summary>
        /// 028 marks a confirmed shipment Confirmed and 027 reads its payment back as
        /// SenderAccount; the shipment table keeps the first commit's Shipped, and a search for
        /// shipped shipments finds it.
        /// </summary>
        [Fact]
        public void ConfirmedShipmentIsStoredAsShippedAndFoundByItsStatus()
        {
            string db = LocalDatabase.Create(_folder.Root, ShippingProviderTests.Shipments);
            IUnityContainer c = ShippingProviderTests.Module(out IEventAggregator events);
            try
            {
                var shipments = c.Resolve<IShipmentProvider>();
                var item = new ShipmentWriteBackInformation { TrackingNumber = "794600000002", OpenShipmentID = "12-000-002", AccountNumber = "510087020", Company = "Acme", Country = "US", User = "ann", PaymentType = PaymentTypes.SenderAccount, Status = ShipmentStatus.Confirmed, SignatureType = SignatureTypes.NoSignatureRequired };

                Assert.True(shipments.Insert(item, 7, null).Status);

                Assert.Equal("Shipped", LocalDatabase.Scalar(db, "SELECT Status FROM ShipmentItems"));
                Assert.Equal("DelWithOut", LocalDatabase.Scalar(db, "SELECT SignatureType FROM ShipmentItems"));
                Assert.Equal("N", LocalDatabase.Scalar(db, "SELECT PaymentType FROM ShipmentItems"));
                var found = Assert.Single(shipments.Get(new List<ShipmentSearchCriteria> { new ShipmentSearchCriteria(SearchType.Status, SearchQualifier.Equals, "Shipped") }));
                Assert.Equal(PaymentTypes.Sender, found.PaymentType);
            }
            finally
            {
                events.GetEvent<ExitApplicationNotification>().Publish("");
            }
        }
    }
}
