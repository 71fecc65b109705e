/*
 * Holds settings for numbering values: a starting number, text appended at the front or the end,
 * an enable flag and whether leading zeros are added. A new instance starts disabled at 1, with no
 * appended text.
 */
using System;
using System.Xml.Serialization;

namespace PriraVik.DataHelper.Translation
{
    [Serializable]
    public class AutoIncrementItem
    {
        public int StartingIndex { get; set; }

        public string AppendedText { get; set; }

        public string UniqueID { get; set; }

        public bool Enabled { get; set; }

        public TextAppendingType TextAppendingType { get; set; }


        public bool AppendLeadingZeros { get; set; }

        public AutoIncrementItem()
        {
            StartingIndex = 1;
            AppendedText = "";
            UniqueID = "";
            Enabled = false;
            AppendLeadingZeros = true;
            TextAppendingType = TextAppendingType.None;
           
        }
        
        
    }
}
