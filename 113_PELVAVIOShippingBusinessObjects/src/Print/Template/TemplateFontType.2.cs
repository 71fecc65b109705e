/*
 * Lists template fonts, each carrying an EPL and a ZPL font string through attributes; NONE has
 * neither.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    public enum TemplateFontType
    {
        NONE = 0,

        /// <summary>
        /// The first three members share identical EPL and ZPL strings, so sizes 4 and 5, regular
        /// or bold, map to the same font strings.
        /// </summary>
        [EPLFont("1,1,1")]
        [ZPLFont("0N,13,15")]
        Arial_4_Regular = 1,

        [EPLFont("1,1,1")]
        [ZPLFont("0N,13,15")]
        Arial_5_Regular = 2,

        [EPLFont("1,1,1")]
        [ZPLFont("0N,13,15")]
        Arial_5_Bold = 3,

        [EPLFont("1,1,1")]
        [ZPLFont("0N,15,17")]
        Arial_6_Regular = 4,

        [EPLFont("1,1,1")]
        [ZPLFont("0N,17,19")]
        Arial_7_Italic = 5,

        [EPLFont("1,1,1")]
        [ZPLFont("0N,17,19")]
        Arial_7_Regular = 6,

        [EPLFont("1,1,1")]
        [ZPLFont("0N,17,19")]
        Arial_7_Bold = 7,

        [EPLFont("1,1,1")]
        [ZPLFont("0N,17,19")]
        Arial_8_Italic = 8,

        /// <summary>
        /// The EPL string is "1,1,1" for every member up to Arial_8_Italic and changes first here,
        /// while the ZPL numbers rise with point size.
        /// </summary>
        [EPLFont("2,1,1")]
        [ZPLFont("0N,25,20")]
        Arial_8_Regular = 9,

        [EPLFont("2,1,1")]
        [ZPLFont("0N,25,23")]
        Arial_8_Bold = 10,

        [EPLFont("3,1,1")]
        [ZPLFont("0N,27,29")]
        Arial_9_Regular = 11,

        [EPLFont("3,1,1")]
        [ZPLFont("0N,29,31")]
        Arial_10_Regular = 12,

        [EPLFont("3,1,2")]
        [ZPLFont("0N,29,34")]
        Arial_10_Bold = 13,

        [EPLFont("3,1,2")]
        [ZPLFont("0N,34,39")]
        Arial_12_Bold = 14,

        /// <summary>
        /// Arial_12_Underline has the same strings as Arial_12_Bold, so reading the attributes back
        /// cannot tell the two apart.
        /// </summary>
        [EPLFont("3,1,2")]
        [ZPLFont("0N,34,39")]
        Arial_12_Underline = 15,

        [EPLFont("4,2,2")]
        [ZPLFont("0N,39,54")]
        Arial_14_Bold = 16,

        /// <summary>
        /// Arial_16_Bold repeats Arial_14_Bold's strings exactly.
        /// </summary>
        [EPLFont("4,2,2")]
        [ZPLFont("0N,39,54")]
        Arial_16_Bold = 17,

        [EPLFont("4,2,2")]
        [ZPLFont("0N,45,57")]
        Arial_18_Bold = 18,

        [EPLFont("4,2,3")]
        [ZPLFont("0N,80,82")]
        Arial_24_Bold = 19,

        [EPLFont("5,2,2")]
        [ZPLFont("0N,100,110")]
        Arial_32_Bold = 20,

        [EPLFont("5,2,3")]
        [ZPLFont("0N,102,150")]
        Arial_35_Bold = 21,

        [EPLFont("5,6,5")]
        [ZPLFont("0N,290,290")]
        Arial_72_Bold = 22
    }
}
