using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.Shipping;
using Dimensions = PriraVik.BusinessObjects.Shipping.Dimensions;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// Shipping the shipment on screen: the shipment is built from the screen's values, checked,
    /// and handed to the shipping engine the transaction store holds. The engine announces the
    /// result (AfterShipmentEventEvent), which CaptureShipmentTrackingNumber takes up.
    /// </summary>
    public partial class ShippingViewModel
    {
        /// <summary>
        /// The shipment as the screen shows it: sender, recipient, one package with its weight,
        /// dimensions and references, the service, the special services and, for a shipment
        /// abroad, the international part.
        /// </summary>
        internal Shipment BuildShipment()
        {
            var s = new Shipment();
            s.IntegrationID = _IntegrationID ?? "";
            s.Service = _ServiceType;
            if (_PackageType is PackageTypes) s.PackageType = (PackageTypes)_PackageType;
            s.ShipDate = ShipDate == DateTime.MinValue ? DateTime.Now : ShipDate;
            s.PackageCount = 1;

            if (CurrentSender != null)
            {
                s.Sender.ID = CurrentSender.Name;
                s.Sender.AccountNumber = CurrentSender.AccountNumber;
                s.Sender.ContactName = CurrentSender.Contact;
                s.Sender.CompanyName = CurrentSender.Company;
                s.Sender.Address1 = CurrentSender.Address1;
                s.Sender.Address2 = CurrentSender.Address2;
                s.Sender.City = CurrentSender.City;
                s.Sender.State = CurrentSender.State;
                s.Sender.Zip = CurrentSender.PostalCode;
                s.Sender.Country = CurrentSender.Country;
            }

            if (Recipient != null)
            {
                s.Recipient.ContactName = Recipient.ContactName;
                s.Recipient.CompanyName = Recipient.CompanyName;
                s.Recipient.Address1 = Recipient.Address1;
                s.Recipient.Address2 = Recipient.Address2;
                s.Recipient.City = Recipient.City;
                s.Recipient.State = Recipient.State;
                s.Recipient.Zip = Recipient.PostalCode;
                s.Recipient.Country = Recipient.Country;
                s.Recipient.Residential = Recipient.Residential;
                s.Recipient.Phone = new Phone { Number = Recipient.PhoneNumber ?? "" };
            }

            var p = new Package();
            p.Weight = Weight ?? 0;
            p.WeightType = WeightType;
            p.NumberOfPackages = 1;
            if (Dimensions != null) p.Dimensions = Dimensions.CloneObject();
            p.References.CustomerReference = _Reference;
            p.References.PONumber = _PONumber;
            p.References.InvoiceNumber = _InvoiceNumber;
            s.Packages.Add(p);

            s.SpecialService = ShipmentSpecialServices.Services;
            if (IsInternational)
                s.International = International.GetInternationalObject();
            if (IsInternational && _Commodities != null) s.International.Commodities.Items.AddRange(_Commodities.Select(k => new PriraVik.Desktop.Shipping.Models.Commodity(k, _Countries).GetItem()));
            return s;
        }

        /// <summary>The recipient's country differs from the sender's.</summary>
        private bool IsInternational
        {
            get
            {
                return CurrentSender != null && Recipient != null
                    && !string.IsNullOrEmpty(CurrentSender.Country) && !string.IsNullOrEmpty(Recipient.Country)
                    && CurrentSender.Country != Recipient.Country;
            }
        }

        /// <summary>
        /// What keeps the shipment from being shipped, one reason a line; empty when it can ship.
        /// </summary>
        internal List<string> ValidateShipment(Shipment s)
        {
            var errors = new List<string>();
            if (s.Service == ServiceType.NONE) errors.Add("Select a service.");
            if (string.IsNullOrWhiteSpace(s.Recipient.ContactName) && string.IsNullOrWhiteSpace(s.Recipient.CompanyName))
                errors.Add("The recipient needs a contact or company name.");
            if (string.IsNullOrWhiteSpace(s.Recipient.Address1)) errors.Add("The recipient needs an address.");
            if (string.IsNullOrWhiteSpace(s.Recipient.City)) errors.Add("The recipient needs a city.");
            if (string.IsNullOrWhiteSpace(s.Recipient.Country)) errors.Add("The recipient needs a country.");
            if (s.Packages.Count == 0 || s.Packages.Any(k => k.Weight <= 0)) errors.Add("Enter the package weight.");
            if (string.IsNullOrWhiteSpace(s.Sender.ID) && string.IsNullOrWhiteSpace(s.Sender.AccountNumber))
                errors.Add("Select a sender.");
            return errors;
        }

        /// <summary>
        /// Ships the shipment on screen through the shipping engine; the reasons it cannot ship,
        /// or the engine's error, go to the status bar.
        /// </summary>
        private void Ship()
        {
            if (_ShipmentBeingProcessed) return;
            Shipment s = BuildShipment();
            List<string> errors = ValidateShipment(s);
            if (errors.Count > 0)
            {
                UpdateShipmentStatusMessage(string.Join(" ", errors));
                return;
            }
            IShippingEngine engine = ResolveShippingEngine();
            if (engine == null) return;
            _ShipmentBeingProcessed = true;
            try
            {
                UpdateShipmentStatusMessage("Shipping");
                ShipmentReply reply = engine.CreateShipment(s);
                if (reply == null || reply.Error)
                {
                    var m = reply == null || reply.Messages == null ? null : reply.Messages.FirstOrDefault();
                    UpdateShipmentStatusMessage("Ship failed: " + (m == null ? "" : m.Text));
                }
                else
                    UpdateShipmentStatusMessage("Shipment complete");
            }
            catch (Exception e)
            {
                UpdateShipmentStatusMessage("Ship failed: " + e.Message);
            }
            finally
            {
                _ShipmentBeingProcessed = false;
            }
        }
    }
}
