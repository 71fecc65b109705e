/*
 * Keeps running totals of shipment weight, customs value and item count for an observable list of
 * shipping commodities, raising a change notification for each total. Assigning the list unhooks
 * the handler from the previous list, hooks it to the new one and forces a full recompute. After
 * that, any change the collection reports makes the handler walk every item again and rebuild all
 * three totals from scratch. Edits to the fields of an item already in the list raise no
 * collection event, so they leave the totals unchanged until the list itself changes.
 */
using PriraVik.BusinessObjects.Shipping;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace PriraVik.Desktop.Rating.Models
{
	public class Commodities : BaseModel
	{
		private ObservableCollection<BusinessObjects.Shipping.Commodity> _CommoditiesInRequest;
		private decimal _TotalShipmentWeight;
		private int _CommodityCount;
		private decimal? _TotalCustomsValue;

		public Commodities()
		{
			CommoditiesInRequest = new ObservableCollection<BusinessObjects.Shipping.Commodity>();
			TotalShipmentWeight = 0.0M;
			TotalCustomsValue = default(decimal);
			CommodityCount = 0;
		}

		public ObservableCollection<BusinessObjects.Shipping.Commodity> CommoditiesInRequest
		{
			get
			{
				return _CommoditiesInRequest;
			}
			set
			{
				if (_CommoditiesInRequest != null)
				{
					_CommoditiesInRequest.CollectionChanged -= _CommoditiesInRequest_CollectionChanged;
				}

				_CommoditiesInRequest = value;
				OnPropertyChanged("CommoditiesInRequest");

				// Totals are reset here and then recomputed from the new collection, if any.
				TotalShipmentWeight = 0.0M;
				CommodityCount = 0;
				TotalCustomsValue = default(decimal);

				if (_CommoditiesInRequest != null)
				{
					_CommoditiesInRequest.CollectionChanged += _CommoditiesInRequest_CollectionChanged;
					// A Reset is raised by hand so the totals reflect items already in the new
					// list; otherwise they would stay zero until its first add or remove.
					_CommoditiesInRequest_CollectionChanged(_CommoditiesInRequest, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
				}
			}
		}

		public decimal TotalShipmentWeight
		{
			get
			{
				return _TotalShipmentWeight;
			}
			set
			{
				_TotalShipmentWeight = value;
				OnPropertyChanged("TotalShipmentWeight");
			}
		}

		public int CommodityCount
		{
			get
			{
				return _CommodityCount;
			}
			set
			{
				_CommodityCount = value;
				OnPropertyChanged("CommodityCount");
			}
		}

		public decimal? TotalCustomsValue
		{
			get
			{
				return _TotalCustomsValue;
			}
			set
			{
				//
				// If value not supplied, assume zero.
				//
				if (!value.HasValue)
				{
					// A null value is stored as zero, so after any assignment the getter returns a
					// number rather than null.
					value = default(decimal);
				}

				_TotalCustomsValue = value;
				OnPropertyChanged("TotalCustomsValue");
			}
		}

		private void _CommoditiesInRequest_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{

			// The totals are rebuilt from zero on every event instead of being adjusted by the
			// change, so the event's action type does not matter.
			decimal netWeight = 0.0M;
			decimal customsValue = 0.0M;
			foreach (BusinessObjects.Shipping.Commodity item in _CommoditiesInRequest)
			{
				try
				{
					// Each line contributes weight times units, for example 2.5 with 4 units adds
					// 10.
					netWeight = netWeight + Convert.ToDecimal(item.ItemWeight.Weight * item.NumberOfUnits);

					// An item that throws while its weight is read adds nothing to either total.
					if (item.CustomsValue != null)
					{
						customsValue += item.CustomsValue.Amount;
					}
				}
				catch (Exception)
				{
				}
			}

			TotalCustomsValue = customsValue;
			TotalShipmentWeight = netWeight;
			// The count comes from the collection, so it still includes items that added nothing
			// in the loop above.
			CommodityCount = _CommoditiesInRequest.Count;
		}
	}
}
