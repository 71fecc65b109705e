using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.BackupRestore
{
    /// <summary>
    /// This class will store additional account.
    /// </summary>
    public class AdditionalAccountModel
    {
        /// <summary>
        /// Gets or sets Billing Address.
        /// </summary>
        public Address BillingAddress { get; set; }

        /// <summary>
        /// Gets or sets Shipping Address.
        /// </summary>
        public Address ShippingAddress { get; set; }

        /// <summary>
        /// Gets or sets All Account Number.
        /// </summary>
        public string AccountNumber { get; set; }

        /// <summary>
        /// Gets or sets Bill To Account.
        /// </summary>
        public bool BillToAccount { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AdditionalAccountModel"/> class.
        /// </summary>
        public AdditionalAccountModel()
        {
            // Both addresses start as empty objects instead of null, so callers can set their
            // fields without a null check.
            BillingAddress = new Address();
            ShippingAddress = new Address();
            // The account number starts as an empty string and billing to the account is off until
            // set.
            AccountNumber = "";
            BillToAccount = false;
        }
    }
}
