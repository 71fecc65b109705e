/*
 * Converts between the business Shipment and the GUI Shipment model in both directions, copying
 * field by field from a cloned source. ConvertFrom builds the GUI model, wraps each package and
 * flattens the Payment object, and it moves a stale unprinted ship date forward. ConvertTo
 * rebuilds a Shipment, rounds package measures, recomputes the invoice subtotal and derives the
 * ShipmentType. Both methods swallow any mapping exception and, when no result was produced, defer
 * to the base TypeConverter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using GUIShipment = PELVAVIO.Shipping.GUI.Models.Shipment;
using GUIPackage = PELVAVIO.Shipping.GUI.Models.GUIPackage;

namespace PELVAVIO.Shipping.GUI.TypeConverters
{
	public class ShipmentTypeConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(Shipment) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			var gui_shipment = new GUIShipment();
			object result = null;
			try
			{
				// A null value, or one whose runtime type is not exactly Shipment (a subclass, for
				// example), leaves result null and reaches the base fallback.
				if (value == null) { }
				else if (value.GetType() == typeof(Shipment))
				{
					Shipment shipment = value as Shipment;
					// Every field is read from the CloneObject result rather than from the
					// caller's instance, and several members are cloned again below.
					Shipment shipmentCopy = shipment.CloneObject();
					gui_shipment.CustomsControlled = shipmentCopy.CustomsControlled;
					gui_shipment.ExWarehouse = shipmentCopy.ExWarehouse;
					gui_shipment.Documents = shipmentCopy.Documents;
					gui_shipment.Delivery = shipmentCopy.Delivery;
					gui_shipment.DeliveryInstructions = shipmentCopy.DeliveryInstructions;
					gui_shipment.InvoiceValue = shipmentCopy.InvoiceValue;
					gui_shipment.InvoiceValue.Currency = shipmentCopy.InvoiceValue.Currency.CloneObject();
					gui_shipment.Packages = new System.Collections.ObjectModel.ObservableCollection<GUIPackage>();
					gui_shipment.Rating = shipmentCopy.Rating.CloneObject();
					// Null becomes empty and surrounding spaces are trimmed, so "  Books " is
					// stored as "Books".
					gui_shipment.GoodDescription = (shipmentCopy.GoodDescription ?? "").Trim();
					gui_shipment.SystemID = shipmentCopy.SystemID;
					// Each package is wrapped in a new GUIPackage, in source order, and added to
					// the fresh collection created above.
					foreach (var item in shipmentCopy.Packages)
						gui_shipment.Packages.Add(new GUIPackage(item));
					// A null ExtendedItems or CommercialInvoice is replaced by a new default
					// before cloning, so the GUI model receives a non-null instance either way.
					gui_shipment.ExtendedItems = (shipmentCopy.ExtendedItems ?? new IntegrationExtendedItems()).CloneObject();
					gui_shipment.CommercialInvoice = (shipmentCopy.CommercialInvoice ?? new CommercialInvoice()).CloneObject();
					gui_shipment.Pickup = shipmentCopy.Pickup;
					gui_shipment.Recipient = shipmentCopy.Receiver;
					gui_shipment.Reference = shipmentCopy.Reference;
					gui_shipment.Sender = shipmentCopy.Sender;
					gui_shipment.Service = shipmentCopy.Service.CloneObject();
					gui_shipment.SpecialServices = new Models.SpecialServices(shipmentCopy.SpecialServices);
					gui_shipment.UniqueID = shipmentCopy.UniqueID;
					gui_shipment.DatabaseID = shipmentCopy.DatabaseID;
					// The Payment object is flattened. The GUI model has no field of its own for
					// AccountType, so it is parked on Sender for RECIEVER and on Recipient for
					// ThirdParty, and it is dropped for any other payment type.
					gui_shipment.PaymentType = shipmentCopy.PaymentType.PaymentType;
					gui_shipment.AccountNumber = shipmentCopy.PaymentType.AccountNumber;
					if (gui_shipment.PaymentType == PaymentTypes.RECIEVER) { gui_shipment.Sender.AccountType = shipmentCopy.PaymentType.AccountType; }
					else if (gui_shipment.PaymentType == PaymentTypes.ThirdParty) { gui_shipment.Recipient.AccountType = shipmentCopy.PaymentType.AccountType; }
					gui_shipment.ConsignmentNumber = shipmentCopy.ConsignmentNumber;
					gui_shipment.Consolidated = shipmentCopy.Consolidated;
					// GroupShipment itself is not assigned. Its fields are copied into the
					// instance the GUI model already holds, and the receivers are appended to that
					// model's existing list.
					gui_shipment.GroupShipment.Enabled = shipmentCopy.GroupShipment.Enabled;
					gui_shipment.GroupShipment.GroupID = shipmentCopy.GroupShipment.GroupID;
					gui_shipment.GroupShipment.RalriNia = shipmentCopy.GroupShipment.RalriNia.CloneObject();
					foreach (var item in shipmentCopy.GroupShipment.ReceiverList)
					{
						gui_shipment.GroupShipment.ReceiverList.Add(item);
					}
					// Stored return details survive only when the return special service is on;
					// otherwise an empty Returns replaces them.
					if (shipmentCopy.SpecialServices.ReturnShipment.Enabled)
						gui_shipment.Returns = shipmentCopy.Returns.CloneObject();
					else
						gui_shipment.Returns = new Returns();
					gui_shipment.Printers = shipmentCopy.Printers.CloneObject();
					gui_shipment.IntegrationID = shipmentCopy.IntegrationID;
					gui_shipment.Status = shipmentCopy.Status;
					gui_shipment.ShipmentDate = shipmentCopy.ShipDate;
					// An unprinted shipment dated before today is moved to the current time. A
					// draft dated the previous day becomes now, while one dated later today or in
					// the future keeps its date.
					if (gui_shipment.Status != ShipmentStatus.Printed && gui_shipment.Status != ShipmentStatus.Label_Printed)
					{
						var today = DateTime.Now.Date;
						var date = gui_shipment.ShipmentDate.Date;
						if(date < today)
							gui_shipment.ShipmentDate = DateTime.Now;
					}
					result = gui_shipment;
				}
			}
			catch (Exception ex)
			{
				var msg = ex.Message;
			}
			// A swallowed mapping exception also leaves result null, so the call falls through to
			// the base ConvertFrom.
			return result ?? base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			object result = null;
			try
			{
				// A value that is not a GUI Shipment, or a destination other than Shipment, skips
				// the mapping and is handled by the base ConvertTo.
				var guiShipment = value as GUIShipment;
				if (guiShipment == null) { }
				else if (destinationType == typeof(Shipment))
				{
					Shipment shipment = new Shipment();
					var guiShipmentCopy = (GUIShipment)guiShipment.Clone();
					shipment.CustomsControlled = guiShipmentCopy.CustomsControlled;
					shipment.ExWarehouse = guiShipmentCopy.ExWarehouse;
					shipment.Delivery = guiShipmentCopy.Delivery;
					shipment.DeliveryInstructions = guiShipmentCopy.DeliveryInstructions;
					shipment.Documents = guiShipmentCopy.Documents;
					shipment.InvoiceValue = guiShipmentCopy.InvoiceValue;
					shipment.InvoiceValue.Currency = guiShipmentCopy.InvoiceValue.Currency.CloneObject();
					shipment.Packages = new List<Package>();
					shipment.GoodDescription = (guiShipmentCopy.GoodDescription ?? "").Trim();
					shipment.CommercialInvoice = (guiShipmentCopy.CommercialInvoice ?? new CommercialInvoice()).CloneObject();
					shipment.Rating = guiShipmentCopy.Rating.CloneObject();
					decimal invoiceSubTotal;
					invoiceSubTotal = 0;
					// Each package's weight and volume values are rounded to three decimals before
					// the cast to Package, so 1.23456 becomes 1.235. Null measures stay null.
					foreach (var item in guiShipmentCopy.Packages)
					{
						if (item.Weight.HasValue)
							item.Weight = System.Math.Round(item.Weight.Value, 3);
						if (item.Volume.HasValue)
							item.Volume = System.Math.Round(item.Volume.Value, 3);
						if (item.TotalWeight.HasValue)
							item.TotalWeight = System.Math.Round(item.TotalWeight.Value, 3);
						if (item.TotalVolume.HasValue)
							item.TotalVolume = System.Math.Round(item.TotalVolume.Value, 3);
						shipment.Packages.Add((Package)item);
						// Each article's customs amount counts once per unit of the package
						// quantity. Articles worth 10 and 5 on a package with Quantity 3 add 45.
						foreach (var article in item.Articles)
						{
							invoiceSubTotal += (article.CustomsValue.Amount * item.Quantity);
						}
					}
					// The discount is subtracted before the subtotal is written into the cloned
					// CommercialInvoice. A sum of 45 with a discount of 5 gives 40, and a discount
					// above the sum makes the subtotal negative.
					shipment.CommercialInvoice.InvoiceSubtotal.Amount = invoiceSubTotal - shipment.CommercialInvoice.Discount.Amount;
					shipment.ExtendedItems = (guiShipmentCopy.ExtendedItems ?? new IntegrationExtendedItems()).CloneObject();
					shipment.Pickup = guiShipmentCopy.Pickup;
					shipment.Receiver = guiShipmentCopy.Recipient;
					shipment.Reference = guiShipmentCopy.Reference;
					shipment.Sender = guiShipmentCopy.Sender;
					shipment.Service = guiShipmentCopy.Service.CloneObject();
					shipment.ShipDate = guiShipmentCopy.ShipmentDate;
					shipment.SpecialServices = (SpecialServices)guiShipmentCopy.SpecialServices;
					shipment.UniqueID = guiShipmentCopy.UniqueID;
					shipment.DatabaseID = guiShipmentCopy.DatabaseID;
					shipment.PaymentType = new Payment();
					shipment.PaymentType.AccountNumber = guiShipmentCopy.AccountNumber;
					shipment.PaymentType.PaymentType = guiShipmentCopy.PaymentType;
					// Mirrors ConvertFrom: the account type is read back from Sender for Collect
					// (ThirdParty is the same receiver payment).
					switch (shipment.PaymentType.PaymentType)
					{
						case PaymentTypes.RECIEVER:
							shipment.PaymentType.AccountType = guiShipmentCopy.Sender.AccountType;
							break;
					}
					shipment.ConsignmentNumber = guiShipmentCopy.ConsignmentNumber;
					// A non-empty consignment number marks it as pre-assigned; a null number does
					// not count as pre-assigned.
					shipment.PreAssignedConsignmentNumber = !string.IsNullOrEmpty(guiShipmentCopy.ConsignmentNumber);
					shipment.Status = guiShipmentCopy.Status;
					shipment.SystemID = guiShipmentCopy.SystemID;
					shipment.Consolidated = guiShipmentCopy.Consolidated;
					// As in ConvertFrom, the Shipment's existing GroupShipment is filled in place,
					// and the receivers are appended with AddRange.
					shipment.GroupShipment.Enabled = guiShipmentCopy.GroupShipment.Enabled;
					shipment.GroupShipment.GroupID = guiShipmentCopy.GroupShipment.GroupID;
					shipment.GroupShipment.RalriNia = guiShipmentCopy.GroupShipment.RalriNia.CloneObject();
					shipment.GroupShipment.ReceiverList.AddRange(guiShipmentCopy.GroupShipment.ReceiverList);
					if (guiShipmentCopy.SpecialServices.ReturnShipment.Enabled)
						shipment.Returns = guiShipmentCopy.Returns.CloneObject();
					else
						shipment.Returns = new Returns();
					// RalriNia takes precedence over Return; a return type also needs Returns itself
					// enabled, not only the special service.
					if (guiShipmentCopy.GroupShipment.RalriNia.Enabled)
						shipment.ShipmentType = ShimentType.RALRINIA;
					else if (guiShipmentCopy.SpecialServices.ReturnShipment.Enabled && guiShipmentCopy.Returns.Enabled)
						shipment.ShipmentType = ShimentType.RETURN;
					else
						shipment.ShipmentType = ShimentType.o_ServiceNotPresent;
					shipment.Printers = guiShipmentCopy.Printers.CloneObject();
					shipment.IntegrationID = guiShipmentCopy.IntegrationID;
					result = shipment;
				}
			}
			catch (Exception ex)
			{
				var msg = ex.Message;
			}
			// A swallowed exception or an unsupported value also lands here, so the base
			// TypeConverter decides the outcome.
			return result ?? base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
