/*
 * Holds the settings for one text extraction as serializable properties: the mode, a zero-based
 * index, one or two match texts and a length. The type only stores these values and performs no
 * extraction.
 */
using System;
using System.Linq;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Xml.Serialization;
namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// A basic string extraction mechanism based by TextType enumeration, index and length to only extract the stipulated portion left, right, before or after to what has been indicated.
    /// </summary>
    [Serializable]
    public class KeepText
    {
        /// <summary>
        /// Defined string extraction logic.
        /// </summary>
        public KeepTextType KeepType { get; set; }
        /// <summary>
        /// The zero based index of the string used with the keep type.
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// The text to match to the keep type within the string.
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// A secondary text matching logic, notably used for "BetweenText".  You can ignore for other text keep types.
        /// </summary>
        public string Text2 { get; set; }
        /// <summary>
        /// The length to cut the string of text out, inclusive of the matches to the keep type.  So KeepType=AfterIndex, length of 10, and index of 2 will match the first 2 occurrences of text and then extract 10 characters of text from the source.  
        /// If KeepType=BeforeText, text=" ", then length specified as 10 will extract 10 characters before hitting the blank space and include the " " blank space in the length.  Use "" or 0 or -1 to keep all the text from the match period and onward.
        /// </summary>
        public int Length { get; set; }
            public KeepText()
        {
            // A new instance keeps text before index 0 and has an empty Text. Text2 is left null
            // and Length stays at 0, which the Length documentation describes as keeping all text
            // from the match onward.
            KeepType = KeepTextType.BeforeIndex;
            Index = 0;
            Text = "";
        }
    }
}
