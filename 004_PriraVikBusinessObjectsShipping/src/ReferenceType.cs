using System;
using System.ComponentModel;
using System.Linq;

namespace PriraVik.BusinessObjects.Shipping
{
	#region Class Enum ReferenceType
	/// <summary>
	/// Defines Enumeration ReferenceType.
	/// </summary>
	/// <remarks>
	/// This Enum can be uses list PRIRAVIK_REFERENCE_TYPE from PriraVikShipping dataBase.It can be use for many scenarios you need Reference Type
	/// </remarks>
	public enum ReferenceType
	{
		#region Repository related attributes,  Member Dep
		/// <remarks>
		/// Department (Primary database enum value="1")
		/// </remarks>
		[DropDownDisplay("D - Department"), Description("Department")]
		Dep = 0,
		#endregion Member Dep

		#region Repository related attributes,  Member Ref
		/// <remarks>
		/// Ref (Primary database enum value="2")
		/// </remarks>
		[DropDownDisplay("R - Reference"), Description("Reference")]
		Ref,
		#endregion Member Ref

		#region Repository related attributes,  Member Inv
		/// <remarks>
		/// Inv (Primary database enum value="3")
		/// </remarks>
		[DropDownDisplay("I - Invoice Number"), Description("Invoice Number")]
		Inv,
		#endregion Member Inv

		#region Repository related attributes,  Member PO
		/// <remarks>
		/// PO (Primary database enum value="4")
		/// </remarks>
		[DropDownDisplay("P - PO Number"), Description("PO Number")]
		PO,
		#endregion Member PO

		#region Repository related attributes,  Member RMA
		/// <remarks>
		/// RMA (Primary database enum value="6")
		/// </remarks>
		[DropDownDisplay("R - RMA Number"), Description("RMA Number")]
		RMA,
		#endregion Member RMA

		#region Repository related attributes,  Member ID
		/// <remarks>
		/// SD (Primary database enum value="7")
		/// </remarks>
		[DropDownDisplay("S - Shipment ID"), Description("Shipment ID")]
		ID,
		#endregion Member ID
	}
	#endregion ReferenceType
}
