using System;

namespace PELVAVIO.Shipping.BusinessObjects.Print
{
	/// <summary>
	/// Values are fixed explicitly, and None is 0, so an unset format reads as None.
	/// </summary>
	[Serializable]
	public enum DocumentFormatType : int
	{
		None = 0,

		EPL = 1,

		/// <summary>
		/// Label Format for Zebra printers.
		/// </summary>
		ZPL = 2,

		/// <summary>
		/// Portable Document Format.
		/// </summary>
		PDF = 3,

		/// <summary>
		/// XPS Print Format Dataset.
		/// </summary>
		XPS = 4,
	}
}
