/*
 * Holds a serializable set of four on/off text decorations, which FormatText turns into a WPF
 * TextDecorationCollection.
 */
using System;

namespace PriraVik.DataHelper.Printing
{
    [Serializable]
    public class TextDecorations
    {
        public Boolean Strikethrough { get; set; }
        public Boolean Underline { get; set; }
        public Boolean Overline { get; set; }
        public Boolean Baseline { get; set; }

        /// <summary>
        /// All four decorations start off.
        /// </summary>
        public TextDecorations()
        {
            Strikethrough = false;
            Underline = false;
            Overline = false;
            Baseline = false;
        }

        /// <summary>
        /// Builds a new collection on each read, holding the WPF decoration for each flag that is
        /// set; with no flags set, the collection is empty.
        /// </summary>
        public System.Windows.TextDecorationCollection FormattedDecorations
        {
            get
            {
                System.Windows.TextDecorationCollection TD = new System.Windows.TextDecorationCollection();
                if (this.Strikethrough)
                {
                    TD.Add(System.Windows.TextDecorations.Strikethrough);
                }
                if (this.Underline)
                {
                    TD.Add(System.Windows.TextDecorations.Underline);
                }
                if (this.Overline)
                {
                    TD.Add(System.Windows.TextDecorations.OverLine);
                }
                if (this.Baseline)
                {
                    TD.Add(System.Windows.TextDecorations.Baseline);
                }
                return TD;
            }
        }

        /// <summary>
        /// Returns a separate object that copies all four flags.
        /// </summary>
        public TextDecorations Clone()
        {
            TextDecorations Clone = new TextDecorations()
                {
                    Underline = this.Underline,
                    Strikethrough = this.Strikethrough,
                    Overline = this.Overline,
                    Baseline = this.Baseline
                };
            return Clone;
        }
    }
}
