using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    public enum JoinOperation
    {
        /// <summary>
        /// None is the unselected placeholder, labelled Select Join.
        /// </summary>
        [Description("Select Join")]
        None,
        [Description("And")]
        And,
        [Description("Or")]
        Or
    }
}
