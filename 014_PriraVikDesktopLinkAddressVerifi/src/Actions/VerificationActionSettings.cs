/*
 * Serializable settings for the residential check action: the constants are the choices for
 * AvStatusField that VerifyAction maps to shipment and screen fields, and the constructor sets the
 * defaults.
 */
using System;
using PriraVik.Client.Infrastructure.IntegrationWizard;

namespace PriraVik.Desktop.Link.AddressVerification.Actions
{
    [Serializable()]
    public class VerificationActionSettings
    {
       
        public const string None = "None";
        public const string IntegrationKeyField = "Integration Key";
        public const string PONumberField = "PO Number";
        public const string InvoiceNumberField = "Invoice Number";
        public const string CustomerReferenceField = "Customer Reference";
        public bool UpdateGroundToHome { get; set; }
        public string AvStatusField { get; set; }
        public bool VerifedWithCustomer { get; set; }
        public bool DisplayWait { get; set; }
        /// <summary>
        /// Defaults: service swapping on, status written to integration key 25, status dialog off.
        /// </summary>
        public VerificationActionSettings()
        {
            UpdateGroundToHome = true;
            AvStatusField = "Integration Key 25";
            VerifedWithCustomer = false;
            DisplayWait = false;
        }
    }
}
