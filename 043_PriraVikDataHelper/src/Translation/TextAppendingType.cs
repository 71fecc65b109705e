using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// Where AppendedText goes around an auto-increment number; None leaves it out.
    /// </summary>
    public enum TextAppendingType
    {
        [Description("Beginning")]
        Front,
        [Description("Ending")]
        Ending,
        [Description("None")]
        None
    }
}
