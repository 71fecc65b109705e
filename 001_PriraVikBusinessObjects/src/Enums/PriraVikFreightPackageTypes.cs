/*
 * Freight package kinds, each a three-letter code with its display name. NONE is 0, the rest count
 * up by position from PAL as 1 to CAN as 26, and NON is an alias of NONE.
 */
using System.ComponentModel;
namespace PriraVik.BusinessObjects.Enums
{
	public enum PriraVikFreightPackageTypes
	{
		/// <summary>
		/// Numbering is implicit, so inserting a member anywhere but after CAN changes the numbers
		/// of every member below it.
		/// </summary>
		[Description("Select")]
		NONE,
		[Description("Pallet")]
		PAL,
		[Description("Skid")]
		SKD,
		[Description("Bag")]
		BAG,
		[Description("Barrel")]
		BBL,
		[Description("Basket")]
		BSK,
		[Description("Box")]
		BOX,
		[Description("Bucket")]
		BXT,
		[Description("Bundle")]
		BDL,
		[Description("Carton")]
		CTN,
		[Description("Case")]
		CAS,
		[Description("Container")]
		CNT,
		[Description("Crate")]
		CRT,
		[Description("Cylinder")]
		CYL,
		[Description("Drum")]
		DRM,
		[Description("Envelope")]
		ENV,
		[Description("Hamper")]
		HAM,
		[Description("Other")]
		OTH,
		[Description("Pail")]
		PAI,
		[Description("Piece")]
		PCS,
		[Description("Reel")]
		REL,
		[Description("Roll")]
		ROL,
		[Description("Tank")]
		TNK,
		[Description("Tube")]
		TBE,
		[Description("Loose")]
		LOS,
		[Description("Bottle")]
		BOT,
		[Description("Can")]
		CAN,
		// Further names that callers use.
		[Description("Select")]
		NON = NONE,
	}
}
