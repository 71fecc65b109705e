/*
 * Presents a shipment and its rating reply for printing, exposing the charge chosen by RateType
 * and display strings derived from that charge and the shipment. Setting RateType raises
 * notifications for the properties that depend on it, so bound views re-read them. The constructor
 * starts in Net mode. TransitTimeConverter is a one-way binding converter that turns a
 * ShipmentReply into delivery text. It picks the format by service type and, for freight services,
 * by whether the reply's surcharges indicate a guarantee.
 */
using PriraVik.BusinessObjects.Shipping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Data;

namespace PriraVik.Desktop.Rating.Print
{
	public class DisplayedReply : Models.BaseModel
	{
		public ShipmentReply Reply { get; set; }
		public Shipment Shipment { get; set; }

		private PrintedRate _RateType;
		public PrintedRate RateType
			{
			get { return _RateType; }
			set
				{
				_RateType = value;
				OnPropertyChanged("RateType");
				OnPropertyChanged("Shipment");
				OnPropertyChanged("SelectedCharge");
				OnPropertyChanged("TotalNetChargeWithHandling");
				OnPropertyChanged("BilledWeight");
				}
			}
		
		public Charge SelectedCharge
			{
			get
				{
				if (Reply == null) return null;
				switch (RateType)
					{
					case PrintedRate.List:
						return Reply.Charges.ListCharge;
					case PrintedRate.Net:
						// In Net mode, a multiweight charge that is absent or below 0.01 yields
						// the plain net charge. Otherwise the cheaper positive charge wins:
						// multiweight 40 against net 55 picks multiweight, 60 against 55 picks
						// net, and a net of 0 picks multiweight. Equal amounts, or a null net
						// charge, reach the break and return null.
						if (Reply.Charges.MultiWeightCharge == null || (Reply.Charges.MultiWeightCharge != null && Reply.Charges.MultiWeightCharge.NetCharge < 0.01M))
							return Reply.Charges.NetCharge;
						else if (Reply.Charges.NetCharge != null)
							{
							if (Reply.Charges.MultiWeightCharge.NetCharge < Reply.Charges.NetCharge.NetCharge && Reply.Charges.MultiWeightCharge.NetCharge > 0.01M)
								return Reply.Charges.MultiWeightCharge;
							else if (Reply.Charges.NetCharge.NetCharge != 0 && Reply.Charges.MultiWeightCharge.NetCharge > Reply.Charges.NetCharge.NetCharge && Reply.Charges.MultiWeightCharge.NetCharge > 0.01M)
								return Reply.Charges.NetCharge;
							else if (Reply.Charges.NetCharge.NetCharge == 0 && Reply.Charges.MultiWeightCharge.NetCharge > 0.01M)
								return Reply.Charges.MultiWeightCharge;
							}
						break;
					case PrintedRate.OneRate:
						return Reply.Charges.OneRateCharge;
					}

				return null;
				}
			}

		public decimal TotalNetChargeWithHandling
			{
			get
				{
				// Sums net charge, customer handling and taxes of the selected charge, and gives 0
				// when no charge is selected.
				return SelectedCharge != null ? (SelectedCharge.NetCharge + SelectedCharge.TotalCustomerHandlingCharge + SelectedCharge.Tax.TotalTaxes) : 0m;
				}
			}

		public decimal TotalListChargeWithHandling
			{
			get
				{
				// The list total is only computed in Net mode; every other mode returns 0.
				if (RateType == PrintedRate.Net)
					return Reply.Charges.ListCharge.NetCharge + Reply.Charges.ListCharge.TotalCustomerHandlingCharge + Reply.Charges.ListCharge.Tax.TotalTaxes;
				return 0m;
				}
			}

		public string RateZone
			{
			get
				{
				return Reply.Charges.RateZone;
				}
			}

		public string BilledWeight
			{
			get
				{
				// "XX " is a placeholder used when the reply has no charges. A space and a unit
				// are then appended, giving for example "12.5 lbs".
				string value = "XX ";
				if (this.Reply != null && this.Reply.Charges != null)
					value = Reply.Charges.BilledWeight.ToString("0.0");

				if (this.Shipment != null && this.Shipment.Packages != null && this.Shipment.Packages.Count > 0)
					{
					value += " ";
					// The unit comes from the first package only, and a weight type other than LB
					// or KGS leaves just a trailing space.
					switch (this.Shipment.Packages[0].WeightType)
						{
						case WeightType.LB:
							value += "lbs";
							break;
						case WeightType.KGS:
							value += "kg";
							break;
						}
					}

				return value;
				}
			}

		public DisplayedReply()
			{
			this.Reply = null;
			this.Shipment = null;
			this.RateType = PrintedRate.Net;
			}
		}
	public class TransitTimeConverter : IValueConverter
		{
		object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
			if (value is ShipmentReply)
				{
				ShipmentReply reply = (ShipmentReply)value;
				// A reply without transit data produces "Not returned" whatever the service.
				if (reply.TransitTime == null) return "Not returned";
				switch (reply.Service)
					{
					case ServiceType.HomeDelivery:
					case ServiceType.Ground:
						// A delivery date on 01/01/3001 is treated as having no real date,
						// so the ground transit day count is shown instead.
						if (reply.TransitTime.DeliveryDate.Date == new DateTime(3001, 1, 1)) return "End of " + reply.TransitTime.GroundTimeInTransit.ToString() + " business day(s)";
						return reply.TransitTime.DeliveryDate.ToString("ddd MMM dd, yyyy") + " " + reply.TransitTime.PublishedDeliveryTime;
					default:
						// Freight services are recognised by the upper-cased service name
						// containing "FREIGHT".
						if (reply.Service.ToString().ToUpper().Contains(("FREIGHT")))
							{
							// Surcharges on the list, net and then multiweight charges are scanned
							// in that order. The first description containing "NO EXTRA CHARGE"
							// returns the "Guar. no charge:" text.
							if (reply.Charges.ListCharge.Surcharges.Count > 0)
								{
								foreach (Surcharge s in reply.Charges.ListCharge.Surcharges)
									{
									if (s.Description.ToUpper().Contains("NO EXTRA CHARGE"))
										return "Guar. no charge: " + reply.TransitTime.DeliveryDate.ToString("ddd MM.dd.yyyy") + " " + reply.TransitTime.PublishedDeliveryTime;
									}
								}
							if (reply.Charges.NetCharge.Surcharges.Count > 0)
								{
								foreach (Surcharge s in reply.Charges.NetCharge.Surcharges)
									{
									if (s.Description.ToUpper().Contains("NO EXTRA CHARGE"))
										return "Guar. no charge: " + reply.TransitTime.DeliveryDate.ToString("ddd MM.dd.yyyy") + " " + reply.TransitTime.PublishedDeliveryTime;
									}
								}
							if (reply.Charges.MultiWeightCharge != null && reply.Charges.MultiWeightCharge.Surcharges.Count > 0)
								{
								foreach (Surcharge s in reply.Charges.MultiWeightCharge.Surcharges)
									{
									if (s.Description.ToUpper().Contains("NO EXTRA CHARGE"))
										return "Guar. no charge: " + reply.TransitTime.DeliveryDate.ToString("ddd MM.dd.yyyy") + " " + reply.TransitTime.PublishedDeliveryTime;
									}
								}
							// Failing that, a positive freight guarantee surcharge on any of the
							// three charges gives the "Guaranteed on:" prefix.
							if (reply.Charges.ListCharge.Surcharge_FREIGHT_GUARANTEE > 0 ||
							(reply.Charges.MultiWeightCharge != null && reply.Charges.MultiWeightCharge.Surcharge_FREIGHT_GUARANTEE > 0) ||
							reply.Charges.NetCharge.Surcharge_FREIGHT_GUARANTEE > 0)
								{
								return "Guaranteed on: " + reply.TransitTime.DeliveryDate.ToString("ddd MM.dd.yyyy") + " " + reply.TransitTime.PublishedDeliveryTime;
								}
							return reply.TransitTime.DeliveryDate.ToString("ddd MM.dd.yyyy") + " " + reply.TransitTime.PublishedDeliveryTime;
							}
						// Other services show the date, then on a second line the time part of the
						// same delivery date in 12-hour form.
						return reply.TransitTime.DeliveryDate.ToString("ddd MM.dd.yyyy") + Environment.NewLine + "by " + reply.TransitTime.DeliveryDate.ToString("hh:mm tt");
					}
				}

			// Any value that is not a ShipmentReply, null included, produces "Error".
			return "Error";
			}
		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
			// The binding is one-way, so converting back always yields null.
			return null;
			}
		}
	}
