/*
 * Lists the kinds of additional input a field can take, each with a Description attribute that
 * gives its display text. None is the default value 0 and displays as Select.
 */
using System.ComponentModel;

namespace PriraVik.Integration.Business
{
    public enum AdditionalType
    {
        [Description("Select")]
        None,
        [Description("Text/Numeric")]
        Text,
        [Description("Date")]
        Date,
        [Description("Yes / No")]
        YesNo,
        [Description("Text Selection")]
        TextSelection,
        [Description("Multi-Line Text (Accepts Return)")]
        MultiLineText,
        [Description("Multi-Line Text (Accepts Return and Converts To Delimited List)")]
        MultiLineTextDelimited
    }
}
