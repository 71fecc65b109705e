/*
 * A serializable enum whose three member names match the CONNUMBER, CONREF and GROUPCODE response
 * element names.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request
{
	[Serializable]
	public enum ActivityRequestReferenceType
	{
		CONNUMBER,
		CONREF,
		GROUPCODE
	}
}
