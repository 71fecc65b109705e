using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
	#region Enum ScreenLookupState
	/// <summary>
	/// Enum ScreenLookupState enumerated List.
	/// </summary>
	/// <remarks>
	/// Contains Enumeration for ScreenLookupState, This enum used many Scenarios  You get the currect screen mode( In IntegrationID,AddressBook or HoldFile).
	/// Contains Property Reference,ReferenceDatabase and Description.
	/// </remarks>
	public enum ScreenLookupState
	{
		#region Repository related attributes,  Member Description
		/// <summary>
		/// Member Description
		/// </summary>
		[Description("Integration ID")]
		#endregion Member Description
		Integration = 0,
		#region Repository related attributes,  Member Description
		/// <summary>
		/// Member Description
		/// </summary>
		[Description("Address Book")]
		#endregion Member Description
		AddressBook = 1,
		#region Repository related attributes,  Member Description
		/// <summary>
		/// Member Description
		/// </summary>
		[Description("Saved Shipments")]
		#endregion Member Description
		HoldFile = 2
	}
	#endregion
}
