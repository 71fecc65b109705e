using System;
using System.Collections.Generic;
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Rating.Batches
{
    /// <summary>
    /// Holds the custom charges that are calculated during a batch rate process
    /// </summary>
    public class ExportCustomCharge
    {
        public ExportCustomCharge()
        {
            // Defaults to ground so an export row that is never rated still carries a valid
            // service type rather than the enum's zero value.
            this.ServiceType = ServiceType.PRIRAVIK_GROUND;
            this.ServiceTypeAttribute = string.Empty;
            // Every charge object is created up front so export code can read nested amounts
            // without checking for null; a caller that sets one to null loses that guarantee.
            this.NetCharge = new ExportCharge();
            this.ListCharge = new ExportCharge();

            this.MultiWeightCharge = new ExportCharge();
            this.OneRateCharge = new ExportCharge();
            // Zero billed weight and empty zone mean not rated, so a failed rate exports as blanks
            // and zeros instead of missing columns.
            this.BilledWeight = 0.0m;
            this.RateZone = string.Empty;
            // Created here so a charge row always has a transit block, even for the rate-only
            // batches that never fill it.
            this.TimeInTransit = new ExportTimeInTransit();

            // Every surcharge starts at 0.00m so a rate response that omits a surcharge exports it
            // as zero, not as an error.
            this.NetVolumeDiscount = 0.00m;
            this.NetFuel = 0.00m;
            this.ListFuel = 0.00m;
            this.NetResidential = 0.00m;
            this.ListResidential = 0.00m;
            this.NetDAS = 0.00m;
            this.ListDAS = 0.00m;
            this.NetSignatureOption = 0.00m;
            this.ListSignatureOption = 0.00m;
            this.NetInsuredValue = 0.00m;
            this.ListInsuredValue = 0.00m;
            // False unless the rating result says dimensional weight set the billed weight.
            this.DimWeightUsed = false;
            // Quote numbers start empty rather than null so a string export writes an empty field.
            this.ListQuoteNumber = string.Empty;
            this.NetQuoteNumber = string.Empty;
        }

        /// <summary>
        /// Gets/sets the List Quote Number
        /// </summary>
        [Description("Custom List Quote Number")]
        public string ListQuoteNumber { get; set; }

        /// <summary>
        /// Gets/sets the Net Quote Number
        /// </summary>
        [Description("Custom Net Quote Number")]
        public string NetQuoteNumber { get; set; }

        /// <summary>
        /// Gets or sets the DimWeightUsed
        /// </summary>
        [Description("Custom Dim Indicator")]
        public bool DimWeightUsed { get; set; }

        /// <summary>
        /// Gets/sets the PriraVik Service Type
        /// </summary>
        [Description("Custom Service Type")]
        public ServiceType ServiceType { get; set; }

        /// <summary>
        /// Gets/sets the PriraVik Service Type Description
        /// </summary>
        [Description("Custom Service Type Description")]
        public string ServiceTypeAttribute { get; set; }

        /// <summary>
        /// Gets or sets the NetCharge
        /// </summary>
        [Description("Custom Net Charge")]
        public ExportCharge NetCharge { get; set; }

        /// <summary>
        /// Gets or sets the ListCharge
        /// </summary>
        [Description("Custom List Charge")]
        public ExportCharge ListCharge { get; set; }

        /// <summary>
        /// Gets or sets the MultiWeightCharge
        /// </summary>
        [Description("Custom MultiWeight Charge")]
        public ExportCharge MultiWeightCharge { get; set; }

        /// <summary>
        /// Gets or sets the OneRateCharge
        /// </summary>
        [Description("Custom One Rate Charge")]
        public ExportCharge OneRateCharge { get; set; }

        /// <summary>
        /// Gets/sets the Billed Weight
        /// </summary>
        [Description("Custom Billed Weight")]
        public decimal BilledWeight { get; set; }

        /// <summary>
        /// Gets/sets the Rate Zone
        /// </summary>
        [Description("Custom Rate Zone")]
        public string RateZone { get; set; }

        /// <summary>
        /// Gets/sets the Transit Time Information
        /// </summary>
        [Description("Custom Time In Transit")]
        public ExportTimeInTransit TimeInTransit { get; set; }

        /// <summary>
        /// Gets or sets the NetVolumeDiscount
        /// </summary>
        [Description("Custom Net Volume Discount")]
        public decimal NetVolumeDiscount { get; set; }

        /// <summary>
        /// Gets or sets the NetFuel
        /// </summary>
        [Description("Custom Net Fuel Surcharge")]
        public decimal NetFuel { get; set; }

        /// <summary>
        /// Gets or sets the ListFuel
        /// </summary>
        [Description("Custom List Fuel Surcharge")]
        public decimal ListFuel { get; set; }

        /// <summary>
        /// Gets or sets the NetResidential
        /// </summary>
        [Description("Custom Net Residential Surcharge")]
        public decimal NetResidential { get; set; }

        /// <summary>
        /// Gets or sets the ListResidential
        /// </summary>
        [Description("Custom List Residential Surcharge")]
        public decimal ListResidential { get; set; }

        /// <summary>
        /// Gets or sets the NetDAS
        /// </summary>
        [Description("Custom Net Delivery Area Surcharge")]
        public decimal NetDAS { get; set; }

        /// <summary>
        /// Gets or sets the ListDAS 
        /// </summary>
        [Description("Custom List Delivery Area Surcharge")]
        public decimal ListDAS { get; set; }

        /// <summary>
        /// Gets or sets the NetSignatureOption 
        /// </summary>
        [Description("Custom Net Signature Option Surcharge")]
        public decimal NetSignatureOption { get; set; }

        /// <summary>
        /// Gets or sets the ListSignatureOption 
        /// </summary>
        [Description("Custom List Signature Option Surcharge")]
        public decimal ListSignatureOption { get; set; }

        /// <summary>
        /// Gets or sets the NetInsuredValue
        /// </summary>
        [Description("Custom Net Insured Value Surcharge")]
        public decimal NetInsuredValue { get; set; }

        /// <summary>
        /// Gets or sets the ListInsuredValue
        /// </summary>
        [Description("Custom List Insured Value Surcharge")]
        public decimal ListInsuredValue { get; set; }

    } // END CLASS: ExportCustomCharge
} // END NAMESPACE: PriraVik.Desktop.Rating.Batches
