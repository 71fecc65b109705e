/*
 * Languages an e-mail can be written in, each with a display Description; the first sixteen run
 * from 0 to 15 in order, and the later names either extend the range or alias an earlier value.
 */
using System.ComponentModel;
namespace PriraVik.BusinessObjects.Enums
{
	public enum EmailLanguage
	{
		/// <summary>
		/// Danish is 0, so an unset field reads as Danish, not English; default_Language is the
		/// alias that gives English (2).
		/// </summary>
		[Description("Danish")]
		Danish,
		[Description("German")]
		German,
		[Description("English")]
		English,
		[Description("Spanish (Latin America)")]
		Spanish_LatinAmerica,
		[Description("Spanish (Spain)")]
		Spanish_Spain,
		[Description("French (Canada)")]
		French_Canada,
		[Description("French (Europe)")]
		French_Eurpoe,
		[Description("Italian")]
		Italian,
		[Description("Kanji (Japan)")]
		Japan,
		[Description("Korean")]
		Korean,
		[Description("Dutch")]
		Dutch,
		[Description("Portuguese")]
		Portuguese,
		[Description("Swedish")]
		Swedish,
		[Description("Chinese (Simplified)")]
		ChineseSimplified,
		[Description("Chinese (Taiwan)")]
		ChineseTaiwan,
		[Description("Chinese (Hong Kong)")]
		ChineseHongKong,
		// Further names that callers use.
		UnSpecified = 17,
		/// <summary>
		/// These follow UnSpecified = 17 and are numbered 18 to 21, while 16 has no name;
		/// UnSpecified and these four carry no Description.
		/// </summary>
		Indonesian,
		Net,
		Rhaeto_Romanic,
		Russian,
		[Description("English")]
		EN = English,
		[Description("English")]
		en = English,
		// A cleared address form's language: the language a new e-mail address starts with.
		[Description("English")]
		default_Language = English,
		[Description("Chinese (Simplified)")]
		Chinese_Simplified = ChineseSimplified,
		/// <summary>
		/// Chinese_Traditional maps to ChineseTaiwan (14), not ChineseHongKong (15).
		/// </summary>
		[Description("Chinese (Taiwan)")]
		Chinese_Traditional = ChineseTaiwan,
		[Description("French (Canada)")]
		French_Canadian = French_Canada,
		[Description("French (Canada)")]
		French1 = French_Canada,
		[Description("French (Europe)")]
		French = French_Eurpoe,
		[Description("Spanish (Spain)")]
		Spanish = Spanish_Spain,
		[Description("Spanish (Latin America)")]
		Spanish1 = Spanish_LatinAmerica,
		[Description("Kanji (Japan)")]
		Japanese = Japan,
		[Description("Kanji (Japan)")]
		Japanese1 = Japan,
		[Description("Italian")]
		Italian1 = Italian,
		[Description("Italian")]
		Italian2 = Italian,
		[Description("Dutch")]
		Dutch1 = Dutch,
		[Description("Portuguese")]
		Brazilian_Portuguese = Portuguese,
	}
}
