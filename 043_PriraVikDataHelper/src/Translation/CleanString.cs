/*
 * Holds the settings for a clean-text step: the cleaning type, a regular expression and its
 * replacement, and a list of strings to remove. New instances default to AlphaNumericOnly.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.DataHelper.Translation
{
    [Serializable]
    public class CleanString
    {
        public string ID { get; set; }
        public CleanType CleaningType { get; set; }

        public string RegEx { get; set; }
        public string ReplacementValue { get; set; }

        public List<string> TextToRemove { get; set; }

        public CleanString()
        {
            ID = "";
            CleaningType = CleanType.AlphaNumericOnly;
            RegEx = "";
            ReplacementValue = "";
            TextToRemove = new List<string>();
        }
    }
}
