/*
 * Carries four free-text reference strings for a package: customer reference, PO, invoice and RMA
 * number. Each starts empty.
 */
namespace PriraVik.Shipping.Integration
{
    public class References
    {
        public string CustomerReference { get; set; }
        public string PONumber { get; set; }
        public string InvoiceNumber { get; set; }
        public string RMANumber { get; set; }

        public References()
        {
            CustomerReference = "";
            PONumber = "";
            InvoiceNumber = "";
            RMANumber = "";
        }

    }
}
