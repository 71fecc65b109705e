/*
 * Holds the settings for one add-text step: the text to insert, and where it goes, given by index,
 * by marker text, or by a total length to reach.
 */
using System;

namespace PriraVik.DataHelper.Translation
{
    [Serializable]
    public class AddText
    {
        public int Index { get; set; }


        public int Length { get; set; }
        public InsertTextType InsertType { get; set; }

        public string Text { get; set; }

        public string SearchText { get; set; }


        public AddText()
        {
            Index = 0;
            Length = 0;
            InsertType = InsertTextType.InsertAtEnd;
            Text = "";
            SearchText = "";
        }
    }
}
