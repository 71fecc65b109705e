using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    public enum SearchQualifier
    {
        [Description("=")]
        Equals = 0,
        // The address lookup's payload starts with Equal; the lookup tests Equals.
        Equal = Equals,
        [Description("Like")]
        Like = 1,
        [Description("≠")]
        Not_Equal = 2,
        [Description("Starts With")]
        Starts_With = 3,
        [Description("Ends With")]
        Ends_With = 4
    }
}
