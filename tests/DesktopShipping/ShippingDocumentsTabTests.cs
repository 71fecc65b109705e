using PriraVik.BusinessObjects.Shipping;
using Unity;
using Xunit;

namespace PriraVik.Tests.DesktopShipping
{
    /// <summary>
    /// The documents tab's commercial invoice and B13A fields as 033 sends them for a shipment
    /// from Canada, to a loopback gateway of the sender's web services account.
    /// </summary>
    public partial class ShippingViewModelTests
    {
        [Fact]
        public void ShipKey_Abroad_SendsTheDocumentsTabsInvoiceAndB13A() { InOwnDomain("ShipKey_Abroad_SendsTheDocumentsTabsInvoiceAndB13A"); }

        public static void ShipKey_Abroad_SendsTheDocumentsTabsInvoiceAndB13A_Run()
        {
            using (var service = Gateway())
            {
                var s = OpenWebServices(service, c => c.Resolve<PriraVik.Shipping.WebServices.Labels.Ship>());
                s.ViewModel.CurrentSender.Country = "CA";
                Recipient(s);
                s.ViewModel.Weight = 2;
                // What F72, F532 and F1651/F1653 bind.
                s.ViewModel.International.CommercialInvoice.TermsOfSale = TermsOfSale.DeliverDutyPaid;
                s.ViewModel.International.CommercialInvoice.FreightCharge = 15m;
                s.ViewModel.B13AFilingOption = B13AFilingOptions.Manual_B13A_Required;
                s.ViewModel.CanadianExportPermit = "P123";
                ShipKey(s);

                string body = Assert.Single(service.Requests).Body;
                Assert.Contains("<FreightCharge><Amount>15</Amount>", body);
                Assert.Contains("<TermsOfSale>DDP</TermsOfSale>", body);
                Assert.Contains("<ExportDetail><B13AFilingOption>MANUALLY_ATTACHED</B13AFilingOption><PermitNumber>P123</PermitNumber></ExportDetail>", body);
            }
        }
    }
}
