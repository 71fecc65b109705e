using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Models;
using PriraVik.Desktop.Shipping.Views;
using PriraVik.Shipping.Integration;
using Message = PriraVik.Client.Infrastructure.Message;
using Money = PriraVik.BusinessObjects.Shipping.Money;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// What the IPD dashboard hands to the IPD screen: the shipment's lists and its current
    /// values.
    /// </summary>
    public class IPDDataModel
    {
        public List<Country> Countries { get; set; }
        public List<ThirdPartyAccount> ThirdPartyAccounts { get; set; }
        public Country Country { get; set; }
        public AdmissibilityPackageType PackageType { get; set; }
        public string Reference { get; set; }
        public string InvoiceNumber { get; set; }
        public PaymentTypes PaymentType { get; set; }
        public string AccountNumber { get; set; }
        public CurrencyOptions CustomsCurrency { get; set; }
        public CurrencyOptions RateCurrency { get; set; }
        public WeightType WeightType { get; set; }
        public ServiceType ServiceType { get; set; }
        public DutyTaxPaymentTypes DutyTaxPaymentType { get; set; }
        public bool UseIPDPortRouting { get; set; }
        public string DutyTaxAccountNumber { get; set; }
        public Printer Printers { get; set; }
    }
}
