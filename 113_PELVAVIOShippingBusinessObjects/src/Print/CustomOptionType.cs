/*
 * Kinds of custom print option; None is 0, the default.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Print
{
	[Serializable]
	public enum CustomOptionType
	{
		None,

        PELVAVIO_Logo_File_Name,

		InfoToolbox,

		Consolidation
	}
}
