/*
 * Groups the parts of an LTL shipment used in rating: a billing and an alternate billing address,
 * payor role, payment type, line items and special services. The constructor builds each part
 * first, so consumers can reach into nested objects without null checks. Every setter replaces the
 * whole part and raises a change notification for that property. Replacing a part swaps the
 * reference, and this class does nothing to move listeners from the old nested object to the new
 * one.
 */
using PriraVik.BusinessObjects.Shipping;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Models
{
    /// <summary>
    /// Class to store LTL Shipment details
    /// </summary>
    public class LTLLite : BaseModel
    {
        #region Private Variables

        /// <summary>
        /// Within this class each backing field is written only through its property, so every
        /// change here is announced.
        /// </summary>
        private LTLBillingAddressLite _BillingAddress;
        private LTLAlternateBillingAddressLite _AlternateBillingAddress;
        private FreightPayorRoleType _LTLFreightPayorRoleType;
        private PaymentTypesLTL _LTLPaymentType;
        private List<LTLLineItem> _LTLLineItems;
        private LTLSpecialServicesLite _SpecialServices;


        #endregion Private Variables

        /// <summary>
        /// Default c'tor
        /// </summary>
        public LTLLite()
        {
            BillingAddress = new LTLBillingAddressLite();
            // These two receive freshly constructed default values rather than a specific role or
            // payment type.
            LTLFreightPayorRoleType = new FreightPayorRoleType();
            LTLPaymentType = new PaymentTypesLTL();
            // Starts with an empty list. Adding or removing items inside the list raises no
            // notification from this class; only assigning a whole new list does.
            LTLLineItems = new List<LTLLineItem>();
            SpecialServices = new LTLSpecialServicesLite();
            AlternateBillingAddress = new LTLAlternateBillingAddressLite();
        }

        #region Public Properties

        /// <summary>
        /// Billing Address
        /// </summary>
        [Description("Billing Address")]
        public LTLBillingAddressLite BillingAddress
        {
            get { return _BillingAddress; }
            set
            {
                _BillingAddress = value;
                OnPropertyChanged(nameof(BillingAddress));
            }
        }

        /// <summary>
        /// Alternate Billing Address
        /// </summary>
        [Description("Alternate Billing Address")]
        public LTLAlternateBillingAddressLite AlternateBillingAddress
        {
            get { return _AlternateBillingAddress; }
            set
            {
                _AlternateBillingAddress = value;
                OnPropertyChanged(nameof(AlternateBillingAddress));
            }
        }

        /// <summary>
        /// Payor Role
        /// </summary>
        [Description("Payor Role")]
        public FreightPayorRoleType LTLFreightPayorRoleType
        {
            get { return _LTLFreightPayorRoleType; }
            set
            {
                _LTLFreightPayorRoleType = value;
                OnPropertyChanged(nameof(LTLFreightPayorRoleType));
            }
        }

        /// <summary>
        /// Payment Type
        /// </summary>
        [Description("Payment Type")]
        public PaymentTypesLTL LTLPaymentType
        {
            get { return _LTLPaymentType; }
            set
            {
                _LTLPaymentType = value;
                OnPropertyChanged(nameof(LTLPaymentType));
            }
        }

        /// <summary>
        /// Line Items
        /// </summary>
        [Description("Line Items")]
        public List<LTLLineItem> LTLLineItems
        {
            get { return _LTLLineItems; }
            set
            {
                _LTLLineItems = value;
                OnPropertyChanged(nameof(LTLLineItems));
            }
        }

        /// <summary>
        /// Special Services
        /// </summary>
        [Description("Special Services")]
        public LTLSpecialServicesLite SpecialServices
        {
            get { return _SpecialServices; }
            set
            {
                _SpecialServices = value;
                // Reports the name taken from the setter's own name ("set_SpecialServices" minus
                // its first four characters). This equals what nameof gives in the other setters.
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        #endregion Public Properties
    }
}
