/*
 * Carries the options for a batch rate comparison on top of the inherited BatchInputLite input. It
 * adds the accounts, discount and surcharge comparison switches, a percentage-difference threshold
 * and a switch for posting failures to Factor, each labelled with a Description attribute.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Rating.BusinessObjects.Models;
using System.ComponentModel;

namespace PriraVik.Desktop.RateValidation.Models
{
    public class BatchRateItem : BatchInputLite
    {

        [Description("Compare All Accounts")]
        public bool AllSenders { get; set; }

        [Description("Compare Discount Sub Types")]
        public bool CompareDiscounts { get; set; }

        [Description("Compare Surcharge Sub Types")]
        public bool CompareSurchargeSubTypes { get; set; }

        [Description("Flag Percentage Difference Amount")]
        public int PercentageDifference { get; set; }

        [Description("Disable Posting Rating Failures To Factor")]
        public bool DoNotPostFailuresToFactor { get; set; }

        public BatchRateItem()
        {
            CompareDiscounts = false;
            CompareSurchargeSubTypes = false;
            // Comparing all accounts is on by default, while discount and surcharge sub-type
            // comparison start off.
            AllSenders = true;
            // A threshold of zero is the starting value until a caller sets another.
            PercentageDifference = 0;
        }


        #region Private Variables

        private BatchDisplayedServiceTypes BatchDisplayedServiceTypes { get; set; }

        private BatchDisplayedChargeTypes BatchDisplayedCharges { get; set; }

        private TimeInTransitLite TimeInTransit { get; set; }

        private bool CalculateHandlingCharge { get; set; }

        private ExtendedInformation IntegrationExtendedInformation { get; set; }


        #endregion

    }
}
