/*
 * Groups one master shipment request with child shipment requests kept in insertion order, plus a
 * flag; the master starts null.
 */
using System.Collections.Generic;

using PriraVik.Shipping.WebServices.Labels.WebShip;

namespace PriraVik.Shipping.WebServices.Labels.Models
{
    public class WebShipment
    {
        #region Properties

	#region MasterShipment Property
private RequestedShipment _MasterShipment;
public RequestedShipment MasterShipment
{	get	{		return _MasterShipment;	}	set	{		_MasterShipment = value;	}}
#endregion

	#region ChildShipments management

/// <summary>
/// Each read returns a new array, so editing it leaves the stored list unchanged; AddChildShipment
/// is the only way to add.
/// </summary>
public RequestedShipment[] ChildShipments
{	get	{		return _ChildShipments.ToArray();	}}

public void AddChildShipment(RequestedShipment shipment)
{	_ChildShipments.Add(shipment);}

private List<RequestedShipment> _ChildShipments = new List<RequestedShipment>();
#endregion

public bool IsLANNEVEL = false;
        #endregion

    }
}
