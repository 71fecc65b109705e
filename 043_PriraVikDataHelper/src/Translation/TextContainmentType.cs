using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    public enum TextContainmentType
    {
        /// <summary>
        /// In is the plain contains check, labelled Contains.
        /// </summary>
        [Description("Contains")]
        In,
        [Description("Starts With")]
        StartsWith,
        [Description("Ends With")]
        EndsWith,
    }
}
