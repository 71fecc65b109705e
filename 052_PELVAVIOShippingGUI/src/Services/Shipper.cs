using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.GUI.TypeConverters;

namespace PELVAVIO.Shipping.GUI
{
    /// <summary>
    /// Ships what the shipping screen hands over as method parameters: the shipment (or the screen's
    /// form shipment as the parameter) and the printers to print on.
    /// </summary>
    public interface IShipper
    {
        ShipperMessages Ship(List<MethodParameter> parameters);
    }

    /// <summary>
    /// One argument of a shipper call: a shipment, a free parameter (the screen's form shipment, or
    /// whether all is printed) or the printers.
    /// </summary>
    public class MethodParameter
    {
        public Shipment Shipment { get; set; }
        public object Parameter { get; set; }
        public Printer Printer { get; set; }
    }

    /// <summary>
    /// The messages a shipper call returns, with their text joined line by line.
    /// </summary>
    public class ShipperMessages : ObservableCollection<PELVAVIOMessage>
    {
        public string FormattedMessages
        {
            get { return string.Join(System.Environment.NewLine, this.Where(m => !string.IsNullOrEmpty(m.Message)).Select(m => m.Message)); }
        }
    }

    /// <summary>
    /// Whether a shipment may go without ledger control. No ledger control is configured for the
    /// screen, so a new result lets the shipment go with no errors.
    /// </summary>
    public class LedgerControlResult
    {
        public bool NoLedgerControlRequired { get; set; }
        public List<string> Errors { get; set; }

        public LedgerControlResult()
        {
            NoLedgerControlRequired = true;
            Errors = new List<string>();
        }
    }

    /// <summary>
    /// Hands a shipment from the screen to the screen's print-and-ship step: the form shipment given
    /// as a parameter is converted to a business shipment (else the given shipment is used), the
    /// printers are mapped onto it and, once it validates, it is published as PrintDocuments. The
    /// shipping screen answers that event by shipping this one shipment to its receiver, storing
    /// it and, for a group receiver, marking the receiver done for the group loop. Validation
    /// errors come back as messages and nothing is published.
    /// </summary>
    public class Shipper : IShipper
    {
        private readonly IEventAggregator _EventAggregator;
        private readonly ITNTShipmentValidation _ShipmentValidation;

        public Shipper(IEventAggregator eventAggregator, ITNTShipmentValidation shipmentValidation)
        {
            _EventAggregator = eventAggregator;
            _ShipmentValidation = shipmentValidation;
        }

        public ShipperMessages Ship(List<MethodParameter> parameters)
        {
            var messages = new ShipperMessages();
            Shipment shipment = parameters.Select(p => p.Shipment).FirstOrDefault(s => s != null);
            Models.Shipment form = parameters.Select(p => p.Parameter).OfType<Models.Shipment>().FirstOrDefault();
            if (form != null)
                shipment = (Shipment)new ShipmentTypeConverter().ConvertTo(form, typeof(Shipment));
            if (shipment == null)
            {
                messages.Add(new PELVAVIOMessage("No shipment to ship.", MessageType.Error));
                return messages;
            }
            Printer printer = parameters.Select(p => p.Printer).FirstOrDefault(p => p != null);
            if (printer != null) MapPrintersClass.MapPrinters(ref shipment, printer);

            ValidationResponse validation = _ShipmentValidation.Validate(shipment);
            if (validation != null && validation.Messages.Any(m => m.Type == MessageType.Error))
            {
                messages.Add(new PELVAVIOMessage(validation.FormattedMessages, MessageType.Error));
                return messages;
            }
            shipment.Documents.UserSelectedPrintedDocuments = false;
            // A bool parameter says whether all is printed (without it, all is); else the screen offers the choice.
            bool printAll = parameters.Select(p => p.Parameter).OfType<bool>().DefaultIfEmpty(true).First();
            _EventAggregator.GetEvent<PrintDocuments>().Publish(new PrintDocumentsPayload { shipment = shipment, PrintAll = printAll });
            return messages;
        }
    }
}
