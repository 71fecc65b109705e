/*
 * Serializable record of a KeepTextType with an index, two texts and a length; new instances use
 * BeforeIndex, index 0 and empty Text.
 */
using System;

namespace PriraVik.DataHelper.Translation
{
    [Serializable]
    public class KeepText
    {
        public KeepTextType KeepType { get; set; }
        public int Index { get; set; }
        public string Text { get; set; }
        public string Text2 { get; set; }
        public int Length { get; set; }

        public KeepText()
        {
            this.KeepType = KeepTextType.BeforeIndex;
            this.Index = 0;
            this.Text = "";
        }
    }
}
