using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// None means not specified (and "any type" when filtering).
    /// </summary>
    public enum ImageTypes
    {
        [Description("None")]
        None = 0,
        [Description("Document")]
        Document = 1,
        [Description("Image")]
        Image = 2,
        [Description("Signature")]
        Signature = 3,
        [Description("PNG")]
        png = 4
    }
}
