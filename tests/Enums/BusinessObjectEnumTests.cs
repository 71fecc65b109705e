using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Data.SQLProvider;
using Unity;
using Xunit;
using EnumHelpers = PELVAVIO.Shipping.BusinessObjects.EnumHelpers;
using ShippingAddress = PELVAVIO.Shipping.BusinessObjects.Address;
using LocalDatabase = PriraVik.Tests.Data.LocalDatabase;
using ShippingAddressTypes = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes;

namespace PriraVik.Tests.Enums
{
    /// <summary>
    /// 001's names that had numbers of their own (Recipient, LB, ...) are the first commit's
    /// members, so what one caller sets meets the first-commit code that reads the other.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class BusinessObjectEnumTests
    {
        /// <summary>
        /// 052 saves its receiver to the address book as Recipient; the screen's Receiver lookup
        /// finds it, the edit popup hands it on as the shipment's Receiver (MainViewModel's
        /// UpdateAddress case), and the search form's type is the Recipient case of SetAddress.
        /// </summary>
        [Fact]
        public void ARecipientAddressReachesTheShipmentAsItsReceiver()
        {
            LocalDatabase.Create();
            var book = LocalDatabase.Container().Resolve<AddressBookProvider>();
            var saved = new AddressBookItem { ID = "RCV1", PELVAVIOAddressType = PELVAVIOAddressTypes.Recipient };
            saved.Address.Company = "Harbour Ltd";
            saved.Address.Address1 = "2 Quay St";
            saved.Address.City = "Bristol";
            saved.Address.Country = "GB";
            book.Import(saved, null, null);

            AddressBookItem found = ((IAdddressBookProvider2)book).Get(AddressType.AddressBook, null, null, true, PELVAVIOAddressTypes.Receiver).Single();
            Assert.Equal(PELVAVIOAddressTypes.Recipient, found.PELVAVIOAddressType);

            var receiver = new ShippingAddress(found) { AddressType = EnumHelpers.ConvertBackPELVAVIOAddressType(found.PELVAVIOAddressType) };
            Assert.Equal(ShippingAddressTypes.Receiver, receiver.AddressType);
            Assert.Equal(PELVAVIOAddressTypes.Recipient, EnumHelpers.ConvertPELVAVIOAddressType(ShippingAddressTypes.Receiver));
        }

        /// <summary>
        /// 006 stores an LTL line item's units as codes and reads them back under the names callers
        /// use (LB, C, Class_050, ...): the item comes back in the first commit's members.
        /// </summary>
        [Fact]
        public void AnLtlLineItemComesBackInTheUnitsItWasSavedIn()
        {
            LocalDatabase.Create();
            var items = LocalDatabase.Container().Resolve<LTLItemsProvider>();
            items.Import(new PriraVikFreightLineItem
            {
                Name = "Pallet",
                Description = "Castings",
                Weight = new Weights(120, WeightType.LBS),
                ShipmentVolume = new Volume { Amount = 2, Units = VolumeType.CubicMeters },
                NMFCClass = NMFCClassType.CLASS_050,
                GuaranteedServicesUpgrade = PriraVikFreightGuarnteedServiceTypes.AMDelivery,
            }, null, null);

            PriraVikFreightLineItem read = items.Get(null, null, true).Single();
            Assert.Equal(WeightType.LBS, read.Weight.Units);
            Assert.Equal(VolumeType.CubicMeters, read.ShipmentVolume.Units);
            Assert.Equal(NMFCClassType.CLASS_050, read.NMFCClass);
            Assert.Equal(PriraVikFreightGuarnteedServiceTypes.AMDelivery, read.GuaranteedServicesUpgrade);
        }
    }
}
