/*
 * Template fonts by face, point size and style, each tagged with an EPL and a ZPL setting string
 * for those two label printer languages.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
		public enum TemplateFontType
		{		  
			  /// <summary>
			  /// NONE is 0 and has neither attribute, so font lookups find no string for it.
			  /// </summary>
			  NONE,
				/// <summary>
				/// Arial_4_Regular, Arial_5_Regular and Arial_5_Bold carry identical strings, so
				/// these three sizes get the same settings.
				/// </summary>
				[EPLFont("1,1,1")]
				[ZPLFont("0N,13,15")]
			  Arial_4_Regular,
				[EPLFont("1,1,1")]
				[ZPLFont("0N,13,15")]
			  Arial_5_Regular,
				[EPLFont("1,1,1")]
				[ZPLFont("0N,13,15")]
			  Arial_5_Bold,
				[EPLFont("1,1,1")]
				[ZPLFont("0N,15,17")]
			  Arial_6_Regular,
				[EPLFont("1,1,1")]
				[ZPLFont("0N,17,19")]
			  Arial_7_Italic,
				[EPLFont("1,1,1")]
				[ZPLFont("0N,17,19")]
			  Arial_7_Regular,
				[EPLFont("1,1,1")]
				[ZPLFont("0N,17,19")]
			  Arial_7_Bold,
				[EPLFont("1,1,1")]
				[ZPLFont("0N,17,19")]
			  Arial_8_Italic,
				[EPLFont("2,1,1")]
				[ZPLFont("0N,25,20")]
			  Arial_8_Regular,
				[EPLFont("2,1,1")]
				[ZPLFont("0N,25,23")]
			  Arial_8_Bold,
				[EPLFont("3,1,1")]
				[ZPLFont("0N,27,29")]
			  Arial_9_Regular,
				[EPLFont("3,1,1")]
				[ZPLFont("0N,29,31")]
			  Arial_10_Regular,
				[EPLFont("3,1,2")]
				[ZPLFont("0N,29,34")]
			  Arial_10_Bold,
				/// <summary>
				/// Arial_12_Bold and Arial_12_Underline share both strings, as do Arial_14_Bold and
				/// Arial_16_Bold.
				/// </summary>
				[EPLFont("3,1,2")]
				[ZPLFont("0N,34,39")]
			  Arial_12_Bold,
				[EPLFont("3,1,2")]
				[ZPLFont("0N,34,39")]
			  Arial_12_Underline,
				[EPLFont("4,2,2")]
				[ZPLFont("0N,39,54")]
			  Arial_14_Bold,
				[EPLFont("4,2,2")]
				[ZPLFont("0N,39,54")]
			  Arial_16_Bold,
				[EPLFont("4,2,2")]
				[ZPLFont("0N,45,57")]
			  Arial_18_Bold,
				[EPLFont("4,2,3")]
				[ZPLFont("0N,80,82")]
			  Arial_24_Bold,
				[EPLFont("5,2,2")]
				[ZPLFont("0N,100,110")]
			  Arial_32_Bold,
				[EPLFont("5,2,3")]
				[ZPLFont("0N,102,150")]
			  Arial_35_Bold,
				[EPLFont("5,6,5")]
				[ZPLFont("0N,290,290")]
			  Arial_72_Bold,
		}
}
