/*
 * E-mail formats; the lowercase and spelled-out names near the end are aliases of Text or HTML.
 */
using System.ComponentModel;
namespace PriraVik.BusinessObjects.Enums
{
	public enum EmailFormat
	{
		[Description("HTML")]
		HTML,
		[Description("Text")]
		Text,
		[Description("Wireless")]
		Wireless,
		// Further names that callers use.
		NONE,
		/// <summary>
		/// Numbering runs on from Wireless, so NONE is 3, not 0, and default(EmailFormat) is HTML.
		/// </summary>
		Both,
		Unknown,
		NoAttachement,
		[Description("Text")]
		text = Text,
		[Description("Text")]
		ASCII = Text,
		[Description("Text")]
		Plain_Text = Text,
		[Description("HTML")]
		Rich_Text = HTML,
	}
}
