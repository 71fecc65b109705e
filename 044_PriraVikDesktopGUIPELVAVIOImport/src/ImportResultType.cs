/*
 * Result of an import, each value carrying a Description attribute text.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.GUI.PELVAVIO.Import
{
	public enum ImportResultType
	{
		[Description("Success")]
		Success,
		[Description("Failed")]
		Fail
	}
}
