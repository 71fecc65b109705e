/*
 * A key/value pair for the text-conversion step. TranslationItem.Apply casts its stored settings
 * to a list of these and passes the list to TextManipulation.ReplaceText.
 */
using System;

namespace PriraVik.DataHelper.Translation
{
    [Serializable]
    public class ConversionItem
    {
        public string Key { get; set; }

        public string Value { get; set; }

        public ConversionItem()
        {
            Key = "";
            Value = "";
        }

        public ConversionItem(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
