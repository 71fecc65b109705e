/*
 * Currencies a user can pick. Each is a code name with a fixed number from 0 to 46 and a
 * Description attribute that holds its display name, which code can read through
 * System.ComponentModel. Because the numbers are written out, reordering members changes no stored
 * value. The extra names at the end reuse existing numbers, so parsing either name gives the same
 * value, while turning such a value back into a name may give either one.
 */
using System.ComponentModel;
namespace PriraVik.BusinessObjects.Enums
{
	public enum CurrencyOptions
	{
		/// <summary>
		/// NONE is 0, the value a new field or default(CurrencyOptions) holds, so an unset currency
		/// reads as Currency Not Selected.
		/// </summary>
		[Description("Currency Not Selected")]
		NONE = 0,
		[Description("Antilles Guilder")]
		ANG = 1,
		[Description("Argentina Austral")]
		ARA = 2,
		[Description("Argentina Peso")]
		ARN = 3,
		[Description("Australian Dollars")]
		AUD = 4,
		[Description("Aruban Florins")]
		AWG = 5,
		[Description("Barbados Dollars")]
		BBD = 6,
		[Description("Bahraini Dinars")]
		BHD = 7,
		[Description("Bermuda Dollars")]
		BMD = 8,
		[Description("Brunei Dollar")]
		BND = 9,
		[Description("Brazil Real")]
		BRL = 10,
		[Description("Canadian Dollars")]
		CAD = 11,
		[Description("Chilean Pesos")]
		CHP = 12,
		[Description("Chinese Renminbi")]
		CNY = 13,
		[Description("Cyprus Pounds")]
		CYL = 14,
		[Description("UAE Dirhams")]
		DHS = 15,
		[Description("Denmark Krone")]
		DKK = 16,
		[Description("E. Caribbean Dollars")]
		ECD = 17,
		[Description("Egyptian Pound")]
		EGP = 18,
		[Description("European Currency Unit")]
		EUR = 19,
		[Description("Hong Kong Dollars")]
		HKD = 20,
		[Description("Indian Rupees")]
		INR = 21,
		[Description("Jamaican Dollars")]
		JAD = 22,
		[Description("Japanese Yen")]
		JYE = 23,
		[Description("Kuwaiti Dinars")]
		KUD = 24,
		[Description("Macau Patacas")]
		MOP = 25,
		[Description("Malaysian Ringgits")]
		MYR = 26,
		[Description("Mexican Pesos")]
		NMP = 27,
		[Description("Norwegian Kronen")]
		NOK = 28,
		[Description("New Taiwan Dollars")]
		NTD = 29,
		[Description("New Zealand Dollars")]
		NZD = 30,
		[Description("Philippine Pesosr")]
		PHP = 31,
		[Description("Pakistan Rupee")]
		PKR = 32,
		[Description("Dominican Peso")]
		RDD = 33,
		[Description("Saudi Arabian Riyals")]
		SAR = 34,
		[Description("Swedish Krona")]
		SEK = 35,
		[Description("Swiss Francs")]
		SFR = 36,
		[Description("Singapore Dollars")]
		SID = 37,
		[Description("Thailand Baht")]
		THB = 38,
		[Description("Turkish Lirar")]
		TRL = 39,
		[Description("Trinidad and Tobago Dollars")]
		TTD = 40,
		[Description("British Pounds")]
		UKL = 41,
		[Description("US Dollars")]
		USD = 42,
		[Description("Uruguay New Pesos")]
		UYP = 43,
		[Description("Venezuela Bolivar")]
		VEB = 44,
		[Description("South Korea Won")]
		WON = 45,
		[Description("South African Rand")]
		ZAR = 46,
		// Further names that callers use.
		[Description("Currency Not Selected")]
		UnknownCurrency = NONE,
		/// <summary>
		/// None and UnknownCurrency both equal 0, and US equals 42; each alias repeats its target's
		/// Description, so a description lookup gives the same text whichever name was used.
		/// </summary>
		[Description("Currency Not Selected")]
		None = NONE,
		[Description("US Dollars")]
		US = USD
	}
}
