using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;

namespace PriraVik.Desktop.Client.Models
{
    /// <summary>
    /// Represents a font family in a ListBox entry.
    /// </summary>
    internal class FontFamilyListItem : System.Windows.Controls.TextBlock, System.IComparable
    {
        /// <summary>
        /// Initializes a new instance of the FontFamilyListItem class.
        /// </summary>
        /// <param name="fontFamily">The font family.</param>
        public FontFamilyListItem(FontFamily fontFamily)
        {
            // The name is resolved once here; ToString and sorting reuse it, so later culture
            // changes do not update it.
            _displayName = GetDisplayName(fontFamily);      
            FontFamily = fontFamily;
            Text = _displayName;
            ToolTip = _displayName;

            // Set symbol fonts to a readable font that can display arbitrary text
            if (IsSymbolFont(fontFamily))
            {
                // Only this item's own text is switched to the system message font; the FontFamily
                // property still holds the real font.
                TextRange tr = new TextRange(ContentStart, ContentEnd);
                tr.ApplyPropertyValue(TextBlock.FontFamilyProperty, SystemFonts.MessageFontFamily);
            }
        }

        /// <summary>
        /// Returns a string representation of the font family.
        /// </summary>
        public override string ToString()
        {
            return _displayName;
        }

        /// <summary>
        /// Compares the current instance with another object of the same type and
        /// returns an integer that indicates whether the current instance 
        /// precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>A 32-bit signed integer that indicates the relative order of the current instance and the compared object.</returns>
        int System.IComparable.CompareTo(object obj)
        {
            // Case-insensitive in the current culture. It compares against obj.ToString(), so any
            // object can be compared, and a null obj throws.
            return string.Compare(_displayName, obj.ToString(), true, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Only the first typeface with a readable glyph face decides; later typefaces are not
        /// checked.
        /// </summary>
        internal static bool IsSymbolFont(FontFamily fontFamily)
        {
            foreach (Typeface face in fontFamily.GetTypefaces())
            {
                GlyphTypeface glyph;
                if (face.TryGetGlyphTypeface(out glyph))
                {
                    return glyph.Symbol;
                }
            }
            return false;
        }

        internal static string GetDisplayName(FontFamily family)
        {
            // Get the display name for the current culture
            return NameDictionaryHelper.GetDisplayName(family.FamilyNames);
        }

        string _displayName;
    }



    ///////////////////////////////////////////////////////////////////////////
    // Helpers

    /// <summary>
    /// Provides helper functions for multi-language name dictionaries.
    /// </summary>
    internal static class NameDictionaryHelper
    {
        /// <summary>
        /// Gets a string from the name dictionary based on the current user's UI culture.
        /// </summary>
        /// <param name="nameDictionary">The dictionary to get the best name out of.</param>
        /// <returns>A name appropriate for the current UI user culture, or an empty string if the dictionary is empty.</returns>
        public static string GetDisplayName(LanguageSpecificStringDictionary nameDictionary)
        {
            XmlLanguage userLang = XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.IetfLanguageTag);
            string name;
            // Try getting the name based on its language code directly
            if (nameDictionary.TryGetValue(userLang, out name))
            {
                return name;
            }
            // Find the name with an language that is least distant from the current user's UI language
            else
            {
                // A start of -1 means that even an unrelated name (relatedness 0) is taken, so a
                // non-empty dictionary always yields a name. On ties the first entry in
                // enumeration order wins.
                int minDistance = -1;
                string closestName = string.Empty;
                foreach (var pair in nameDictionary)
                {
                    int rel = GetRelatedness(pair.Key, userLang);
                    if (rel > minDistance)
                    {
                        minDistance = rel;
                        closestName = pair.Value;
                    }
                }
                return closestName;
            }
        }

        /// <summary>
        /// Gets a string from the name dictionary based on the current user's UI culture.
        /// </summary>
        /// <param name="nameDictionary">The dictionary to get the best name out of.</param>
        /// <returns>A name appropriate for the current UI user culture, or an empty string if the dictionary is empty.</returns>
        public static string GetDisplayName(IDictionary<CultureInfo, string> nameDictionary)
        {
            string name;
            if (nameDictionary.TryGetValue(CultureInfo.CurrentUICulture, out name))
            {
                return name;
            }
            else
            {
                int minDistance = -1;
                string closestName = string.Empty;
                // Cultures are first tried by exact key match, then ranked the same way as the
                // XmlLanguage overload.
                XmlLanguage userLang = XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.IetfLanguageTag);
                foreach (var pair in nameDictionary)
                {
                    int rel = GetRelatedness(XmlLanguage.GetLanguage(pair.Key.IetfLanguageTag), userLang);
                    if (rel > minDistance)
                    {
                        minDistance = rel;
                        closestName = pair.Value;
                    }
                }
                return closestName;
            }
        }

        /// <summary>
        /// Determines the distance between two <see cref="XmlLanguage"/> objects.
        /// </summary>
        /// <param name="keyLang">The <see cref="XmlLanguage"/> to start comparing from.</param>
        /// <param name="userLang">The <see cref="XmlLanguage"/> to compare from the <i>keyLang</i>.</param>
        /// <returns>An integer indicating how related the two languages are. A <b>higher</b> number indicates that
        /// the languages are more related or close to each other.</returns>
        private static int GetRelatedness(XmlLanguage keyLang, XmlLanguage userLang)
        {
            // Scores are 2 for the same language, 1 for a sibling and 0 otherwise. Tags that
            // CultureInfo rejects count as unrelated.
            try
            {
                CultureInfo keyCulture = CultureInfo.GetCultureInfoByIetfLanguageTag(keyLang.IetfLanguageTag);
                CultureInfo userCulture = CultureInfo.GetCultureInfoByIetfLanguageTag(userLang.IetfLanguageTag);
                // A specific user culture is reduced to its parent, e.g. "en-US" to "en", so a
                // neutral key such as "en" scores 2.
                if (!userCulture.IsNeutralCulture)
                    userCulture = userCulture.Parent;

                // Language match, such as "en" matching "en-US"
                if (IsPrefixOf(keyLang.IetfLanguageTag, userLang.IetfLanguageTag) ||
                    userCulture.Equals(keyCulture))
                {
                    return 2;
                }
                // Sibling match, such as "en-GB" matching "en-US"
                else if (IsPrefixOf(TrimSuffix(userLang.IetfLanguageTag), keyLang.IetfLanguageTag) ||
                         userCulture.Equals(keyCulture.Parent))
                {
                    return 1;
                }
            }
            catch (ArgumentException) { }

            // Unrelated
            return 0;
        }
        /// <summary>
        /// Drops the last subtag: "en-US" becomes "en" and "zh-Hant-TW" becomes "zh-Hant". A tag
        /// with no hyphen, or one starting with a hyphen, is returned unchanged.
        /// </summary>
        private static string TrimSuffix(string tag)
        {
            int lastIndex = tag.LastIndexOf('-');
            if (lastIndex > 0)
            {
                return tag.Substring(0, lastIndex);
            }
            return tag;
        }
        /// <summary>
        /// True only at a subtag boundary: "en" is a prefix of "en-US", but not of "eng" and not of
        /// "en" itself.
        /// </summary>
        private static bool IsPrefixOf(string prefix, string tag)
        {
            return prefix.Length < tag.Length && tag[prefix.Length] == '-' &&
                   string.CompareOrdinal(prefix, 0, tag, 0, prefix.Length) == 0;
        }
    }
}
