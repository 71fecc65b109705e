/*
 * Holds a search text, a replacement text and how the search text must be contained. New instances
 * start with both texts empty and ContainmentType set to In.
 */
using System;



using System.Xml.Serialization;
namespace PriraVik.DataHelper.Translation
{
    [Serializable()]
    public class TextCompare
    {
        public string SearchText
        {
            get;
            set;
        }
        public string ReplacementText
        {
            get;
            set;
        }
        public TextContainmentType ContainmentType
        {
            get;
            set;
        }

        public TextCompare()
        {
            SearchText = "";
            ReplacementText = "";
            ContainmentType = TextContainmentType.In;
        }
    }

}
