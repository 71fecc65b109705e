using System.ComponentModel;
namespace PriraVik.BusinessObjects.Enums
{
	/// <summary>
	/// Values follow declaration order, with Danish at 0 as the default. Only the Description
	/// labels read as display text; member names such as Japan do not match their labels.
	/// </summary>
	public enum EmailLanguage
	{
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
		EN,
		en,
		default_Language,
		UnSpecified,
		Italian1,
		Italian2,
		Indonesian,
		Net,
		Dutch1,
		French,
		French1,
		Spanish,
		Spanish1,
		Japanese,
		Japanese1,
		Brazilian_Portuguese,
		Chinese_Simplified,
		Chinese_Traditional,
		French_Canadian,
		Rhaeto_Romanic,
		Russian
	}
}
