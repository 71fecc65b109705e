using System;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// A font's decorations as four flags (underline, overline, baseline, strikethrough): the
    /// print templates' decorations, under the name the font picker uses.
    /// </summary>
    [Serializable]
    public class TextDecorations : PriraVik.DataHelper.Printing.TextDecorations
    {
    }
}
