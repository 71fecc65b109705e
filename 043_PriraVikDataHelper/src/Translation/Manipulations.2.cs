/*
 * Holds an ordered list of text manipulations and applies them one after another to a value,
 * together with settings classes and static string helpers for individual manipulations.
 * ManipulateData.Apply turns the input object into text and trims it unless a PreventInitialTrim
 * trim item is present. It then passes the text through each TranslationItem in list order, each
 * output feeding the next. Clone deep-copies the item list through an XML round trip.
 * TextManipulation holds stateless string operations, most of which map null input to an empty
 * string and several of which treat positions as one-based.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Xml.Serialization;
using System.IO;

namespace PriraVik.DataHelper.Translation
{
    [Serializable()]
    public class ManipulateData
    {
        public List<TranslationItem> TranslationItems { get; set; }

        public ManipulateData()
        {
            TranslationItems = new List<TranslationItem>();
        }

        /// <summary>
        /// Create a clone of the instantiated object (used for cleaning up hanging references)
        /// </summary>
        /// <returns></returns>
        public ManipulateData Clone()
        {
            // The clone starts with an empty list, which it keeps if serialization or
            // deserialization throws. Only TranslationItems is copied, and the result is always a
            // plain ManipulateData even when called on a SavedTranslation.
            ManipulateData clone = new ManipulateData();

            try
            {
                //First serialize the objects to xml
                StringBuilder sb = new StringBuilder();
                // Serializing to XML and reading it back yields new item objects that share no
                // references with this instance; only members XmlSerializer handles, public and
                // read/write, survive the trip.
                using (StringWriter sw = new StringWriter(sb))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(List<TranslationItem>));
                    serializer.Serialize(sw, this.TranslationItems);
                }

                //Now deserialize them back into their respective objects
                using (StringReader sr = new StringReader(sb.ToString()))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(List<TranslationItem>));
                    clone.TranslationItems = (List<TranslationItem>)serializer.Deserialize(sr);
                }
            }
            catch (Exception ex)
            {
            }

            return clone;
        }

        /// <summary>
        /// Convert the ManipulateData object to a string value
        /// </summary>
        public string ValToString
        {
            get
            {
                // Each item's text is followed by a semicolon and a space, so items A and B give
                // A; B; with the separator also after the last one.
                if (TranslationItems == null) return "";
                string modifiedValue = "";
                foreach (TranslationItem ti in TranslationItems)
                {
                    modifiedValue += ti.ValToString + "; ";
                }


                return modifiedValue;
            }
        }


        /// <summary>
        /// Apply the ManipulateData to determined object
        /// </summary>
        /// <param name="o"></param>
        /// <param name="ScriptedTranslations"></param>
        /// <param name="SavedTranslations"></param>
        /// <returns></returns>
        public string Apply(Object o, List<CustomTranslation> ScriptedTranslations, List<SavedTranslation> SavedTranslations)
        {
            // With no item list the value is only trimmed, and null input gives an empty string.
            if (TranslationItems == null)
            {
                if (o == null) return "";

                return o.ToString().Trim();
            }

            //Now apply the manipulators...
            string modifiedValue = "";

            if (o != null) modifiedValue = o.ToString();

            //check to see if there is a Trim preventing the initial trim...
            bool preventInitialTrim = false;
            // One TrimItem set to PreventInitialTrim anywhere in the list is enough to skip the
            // leading trim, whatever its position.
            foreach (TranslationItem ti in TranslationItems.Where(k => k.ManipulationType == Manipulations.TrimItem))
            {
                Object value = ti.GetObject();
                if (value != null && value is Trim)
                {
                    if (((Trim)value).TrimingType == TrimType.PreventInitialTrim)
                    {
                        preventInitialTrim = true;
                    }
                }
            }
            if (preventInitialTrim == false) modifiedValue = modifiedValue.Trim();

            foreach (TranslationItem ti in TranslationItems)
            {
                modifiedValue = ti.Apply(modifiedValue, ScriptedTranslations, SavedTranslations);
            }


            return modifiedValue;
        }
    }

    [Serializable()]
    public class NumericGreaterLessThan
    {
        /// <summary>
        /// CheckNumber returns one of these strings by comparing a parsed number against Value;
        /// Failure is returned when the text does not parse.
        /// </summary>
        public string LessThan { get; set; }
        public string Equal { get; set; }
        public string GreaterThan { get; set; }
        public string Failure { get; set; }
        public double Value { get; set; }

        public NumericGreaterLessThan()
        {
            LessThan = "";
            Equal = "";
            GreaterThan = "";
            Failure = "";
            Value = 0d;
        }
    }

    [Serializable()]
    public class SavedTranslationSetting
    {
        public string TranslationName { get; set; }
        public int DatabaseID { get; set; }
        public string TranslationGUID { get; set; }


        public SavedTranslationSetting()
        {
            TranslationName = "";
            // DatabaseID defaults to -1 here, whereas SavedTranslation uses a nullable ID that
            // defaults to null.
            DatabaseID = -1;
            TranslationGUID = "";
        }

    }
    [Serializable()]
    public class SavedTranslation : ManipulateData
    {
        public string TranslationName { get; set; }
        public int? DatabaseID { get; set; }
        public string TranslationGUID { get; set; }
        public string OptionalDefaultCastType { get; set; }

        public SavedTranslation() : base()
        {
            TranslationName = "";
            DatabaseID = null;
            // Every new instance gets a fresh GUID string.
            TranslationGUID = Guid.NewGuid().ToString();
            OptionalDefaultCastType = "";
        }
    }

    [Serializable()]
    public class SplitSettings
    {
        public string SplitValue { get; set; }
        public int Index { get; set; }
        public bool ReturnEverythingafterIndex { get; set; }

        public SplitSettings()
        {
            SplitValue = "";
            // Index defaults to 1, matching the one-based desiredIndex default of
            // TextManipulation.Split.
            Index = 1;
            ReturnEverythingafterIndex = false;
        }

    }

    [Serializable()]
    public class TextCompare
    {
        public string SearchText { get; set; }
        public string ReplacementText { get; set; }
        public TextContainmentType ContainmentType { get; set; }

        public TextCompare()
        {
            SearchText = "";
            ReplacementText = "";
            ContainmentType = TextContainmentType.In;
        }

    }

    [Serializable()]
    public class SubStringSettings
    {
        public int Start { get; set; }
        public int Length { get; set; }

        public SubStringSettings()
        {
            Start = 0;
            Length = 0;
        }

    }

    /// <summary>
    /// Provides several helper methods in which to manipulate and change text strings
    /// </summary>
    public static class TextManipulation
    {
        /// <summary>
        /// Retrieve another string containing only the digits passed into the original string.
        /// </summary>
        /// <param name="value">String in which to strip the non-digits from.</param>
        /// <returns></returns>
        public static string DigitsOnly(string value)
        {
            // Only ASCII 0 to 9 are kept, and any other character, including digits from other
            // scripts, is dropped; a1-b2 gives 12.
            if (value == null) return "";
            string newval = "";
            foreach (char c in value)
            {
                switch (c)
                {
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        newval += c;
                        break;
                    default:
                        break;
                }
            }
            return newval;
        }


        /// <summary>
        /// Clean a string based on the value provided in the Cleanstring Object..
        /// </summary>
        /// <param name="value"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string Clean(string value, CleanString s)
        {
            // Null input gives an empty string, a null settings object returns the input
            // unchanged, and CleanType values not listed in the switch also leave it unchanged.
            if (value == null) return "";
            if (s == null) return value;

            switch (s.CleaningType)
            {
                case CleanType.AlphaNumericBasicPunctuation:
                    // The \s and * inside these character classes keep whitespace and literal
                    // asterisks, so AlphaNumericOnly turns Ab-1 *! into Ab1 *.
                    value = System.Text.RegularExpressions.Regex.Replace(value, @"[^a-zA-Z0-9.,\s*]", "");
                    break;
                case CleanType.AlphaNumericOnly:
                    value = System.Text.RegularExpressions.Regex.Replace(value, @"[^a-zA-Z0-9\s*]", "");
                    break;
                case CleanType.AlphaOnly:
                    value = System.Text.RegularExpressions.Regex.Replace(value, @"[^a-zA-Z\s*]", "");
                    break;
                case CleanType.NumericDecimalsOnly:
                    // The regex keeps digits and dots, then the loop drops every dot after the
                    // first, so 1.2.3 becomes 1.23.
                    value = System.Text.RegularExpressions.Regex.Replace(value, @"[^\d.]", "");

                    bool decimalfound = false;
                    string newvalue = "";
                    foreach (char c in value)
                    {
                        if (char.IsDigit(c)) newvalue += c;
                        else if (c == '.' && !decimalfound)
                        {
                            decimalfound = true;
                            newvalue += ".";
                        }
                    }
                    value = newvalue.Trim();
                    break;
                case CleanType.NumericOnly:
                    value = System.Text.RegularExpressions.Regex.Replace(value, @"[^\d]", "");
                    break;
                case CleanType.RegularExpressions:
                    // Uses the caller's pattern and replacement as given; Clean has no catch, so
                    // an invalid pattern throws to the caller.
                    value = System.Text.RegularExpressions.Regex.Replace(value, s.RegEx, s.ReplacementValue);
                    break;
                case CleanType.RemoveText:
                    value = RemoveValues(value, s.TextToRemove);
                    break;
            }

            return value;
        }

        /// <summary>
        /// Keeps part of the text from the original string, based on the different methods Provided.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="keep"></param>
        /// <returns></returns>
        public static string KeepText(string value, KeepText keep)
        {
            if (value == null) return "";
            if (keep == null) return value;
            // The Text and Index fixes are written back into the passed settings object, so the
            // caller's instance is changed.
            if (keep.Text == null) keep.Text = "";

            if (keep.Index < 0) keep.Index = 0;


            try
            {
                switch (keep.KeepType)
                {
                    // Index is zero-based in these two modes: abcdef with Index 2 gives cdef for
                    // AfterIndex and ab for BeforeIndex.
                    case KeepTextType.AfterIndex:
                        if (value.Length > keep.Index) return value.Substring(keep.Index);
                        return "";
                    case KeepTextType.BeforeIndex:
                        if (value.Length > keep.Index) return value.Substring(0, keep.Index);
                        return value;
                    case KeepTextType.AfterChar:
                        {
                            // Matching is case-insensitive on the first occurrence of Text. With
                            // Text - on a-b-c, AfterChar gives b-c and BeforeChar gives a, and
                            // when Text is absent the whole value is returned.
                            if (value.ToLower().Contains(keep.Text.ToLower()))
                            {
                                int index = value.ToLower().IndexOf(keep.Text.ToLower());

                                return value.Substring(index + keep.Text.Length);
                            }
                            return value;
                        }
                    case KeepTextType.BeforeChar:
                        {
                            if (value.ToLower().Contains(keep.Text.ToLower()))
                            {
                                int index = value.ToLower().IndexOf(keep.Text.ToLower());
                                return value.Substring(0, index);

                            }
                            return value;
                        }
                    case KeepTextType.KeepFirst:
                        // KeepFirst and KeepLast return the whole value when it is shorter than
                        // Length.
                        if (value.Length < keep.Length) return value;
                        return value.Substring(0, keep.Length);
                    case KeepTextType.KeepLast:
                        if (value.Length > keep.Length) return value.Substring(value.Length - keep.Length);
                        return value;
                    case KeepTextType.KeepBetweenIndexes:
                        // Delegates to Substring, so Index here is one-based and Length characters
                        // are taken.
                        return TextManipulation.Substring(value, keep.Index, keep.Length);
                    case KeepTextType.KeepBetweenText:
                        {
                            if (keep.Text == null || keep.Text == "") return value;

                            if (keep.Text2 == null || keep.Text2 == "") return value;  //ignore the setting and return value;


                            // Keeps the text after the first Text match up to the last Text2
                            // match. With [a][b], Text [ and Text2 ], index becomes 1 and
                            // finalindex 5, giving a][b. If Text2 does not occur after Text,
                            // everything after Text is returned; if Text is not found, the break
                            // leads to the unchanged value.
                            int index = value.ToLower().IndexOf(keep.Text.ToLower());
                            if (index > -1)
                            {
                                index += keep.Text.Length;

                                int finalindex = value.ToLower().LastIndexOf(keep.Text2.ToLower());

                                if (finalindex - index > 0)
                                {
                                    return value.Substring(index, finalindex - index);
                                }
                                else
                                {
                                    return value.Substring(index);
                                }
                            }
                            break;
                        }
                }

            }
            catch (Exception ex)
            {
            }

            // Reached after a caught exception or an unmatched KeepBetweenText, returning the
            // input unchanged.
            return value;
        }

        public static string AppendText(string value, AddText add)
        {
            if (value == null) value = "";
            if (add == null) return value;

            // Null texts are normalised on the passed settings object itself. For the two padding
            // modes a blank Text becomes a single space, because the padding loops below add Text
            // until the length is reached and would never finish with an empty string.
            if (add.SearchText == null) add.SearchText = "";
            if (add.Text == null) add.Text = "";
            if (add.InsertType == InsertTextType.AppendToAchiveLengthBack || add.InsertType == InsertTextType.AppendToAchiveLengthFront)
            {
                if (add.Text == null || add.Text.Trim() == "")
                {
                    add.Text = " ";
                }
            }


            try
            {
                switch (add.InsertType)
                {
                    case InsertTextType.InsertAtEnd:
                        return value + add.Text;
                    case InsertTextType.InsertAtFront:
                        return add.Text + value;
                    case InsertTextType.InsertAtIndex:
                        {
                            if (value.Length > add.Index)
                            {
                                // Index is one-based: abcd with Index 2 and Text X gives aXbcd.
                                // When Index is at or past the length, the text is appended
                                // instead.
                                return value.Insert(add.Index - 1, add.Text);
                            }
                            else
                            {
                                return value + add.Text;
                            }
                        }
                    case InsertTextType.AppendToAchiveLengthBack:
                        {
                            // Padding adds whole copies of Text, so it can overshoot: 7 padded to
                            // Length 4 with 00 gives 00007, one longer than asked.
                            while (value.Length < add.Length)
                            {
                                value = value + add.Text;
                            }

                            return value;
                        }
                    case InsertTextType.AppendToAchiveLengthFront:
                        {
                            while (value.Length < add.Length)
                            {
                                value = add.Text + value;
                            }

                            return value;
                        }
                    case InsertTextType.InsertAtTextBack:
                        {

                            // Case-insensitive search for the first SearchText. InsertAtTextBack
                            // inserts Text right after it and InsertAtTextFront right before it,
                            // and the value is returned unchanged when SearchText is absent.
                            if (value.ToLower().Contains(add.SearchText.ToLower()))
                            {
                                int index = value.ToLower().IndexOf(add.SearchText.ToLower());
                                index = index + add.SearchText.Length;
                                return value.Insert(index, add.Text);
                            }
                            else
                            {
                                return value;
                            }
                        }
                    case InsertTextType.InsertAtTextFront:
                        {

                            if (value.ToLower().Contains(add.SearchText.ToLower()))
                            {
                                int index = value.ToLower().IndexOf(add.SearchText.ToLower());

                                return value.Insert(index, add.Text);
                            }
                            else
                            {
                                return value;
                            }
                        }
                }
            }
            catch (Exception ex)
            {
            }

            return value;
        }

        /// <summary>
        /// Without inputFormat the value is parsed with the current culture's rules; with one, it
        /// must match exactly under the invariant culture. Either way an unparsable value gives an
        /// empty string.
        /// </summary>
        public static string FormatDate(string value, string inputFormat, string outputFormat)
        {
            string correctText = "";
            try
            {
                if (inputFormat == null || inputFormat == "")
                {
                    DateTime dt;
                    if (DateTime.TryParse(value, out dt))
                    {
                        // correctText holds the default rendering, so if ToString(outputFormat)
                        // throws on a bad format string the catch returns this text instead.
                        correctText = dt.ToString();
                        return dt.ToString(outputFormat);
                    }
                    return correctText;
                }


                System.Globalization.CultureInfo MyCultureInfo = System.Globalization.CultureInfo.InvariantCulture;
                DateTime dt2;
                if (System.DateTime.TryParseExact(value, inputFormat, MyCultureInfo, System.Globalization.DateTimeStyles.None, out dt2))
                {
                    correctText = dt2.ToString();
                    return dt2.ToString(outputFormat);
                }

            }
            catch (Exception ex)
            {
            }

            return correctText;
        }

        /// <summary>
        /// Convert a provided string to lowercase
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToLower(string value)
        {
            if (value == null) return "";
            return value.ToLower();
        }

        /// <summary>
        /// Convert a provided string to proper case (first letter of every word in upper case)
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToProper(string value)
        {
            if (value == null) return "";
            value = value.ToLower();
            // The lowercase step matters because ToTitleCase leaves words that are entirely
            // uppercase as they are, so HELLO wORLD becomes Hello World. Casing rules come from
            // the current thread's culture.
            return System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(value);
        }

        /// <summary>
        /// Convert a provided string to uppercase
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToUpper(string value)
        {
            if (value == null) return "";
            return value.ToUpper();
        }

        
        /// <summary>
        /// Split a string into multiple items based on the provided parameters. the returnAllAfterIndex set's the return as a Combination of the split items that come
        /// after it, including itself, as appose to the standard return of just the item represented by the value passed in....
        /// </summary>
        /// <param name="value"></param>
        /// <param name="SplitValue"></param>
        /// <param name="desiredIndex"></param>
        /// <param name="returnAllAfterIndex"></param>
        /// <returns></returns>
        public static string Split(string value, string SplitValue, int desiredIndex = 1, bool returnAllAfterIndex = false)
        {
            if (value == null) return "";

            // desiredIndex is one-based: a,b,c split on a comma with index 2 gives b. With
            // returnAllAfterIndex set it gives b,c, the pieces being rejoined and the final
            // separator trimmed.
            if (returnAllAfterIndex)
            {
                string modValue = "";

                string[] values = value.Split(new string[] { SplitValue }, StringSplitOptions.None);
                for (int i = desiredIndex - 1; i < values.Length; i++)
                {
                    modValue += values[i] + SplitValue;
                }
                if (modValue.EndsWith((SplitValue)))
                {
                    modValue = modValue.Substring(0, modValue.Length - SplitValue.Length);
                }
                return modValue;
            }


            string[] vals = value.Split(new string[] { SplitValue }, StringSplitOptions.None);

            // An index past the last piece gives an empty string.
            if (vals.Length >= desiredIndex) return vals[desiredIndex - 1];

            return "";
        }

        /// <summary>
        /// Substring a value from the passed in STring value, starting AT the passed in start parameter, and continuing to the passed in length.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="Start"></param>
        /// <param name="Length"></param>
        /// <returns></returns>
        public static string Substring(string value, int Start, int Length)
        {
            if (value == null) return "";

            // Start is one-based and values below 1 are treated as 1, so abcdef with Start 2 and
            // Length 3 gives bcd. A Start beyond the length gives an empty string, and a Length
            // running past the end returns the rest of the text.
            if (value.Length < Start) return "";

            int start = Start - 1;
            if (start < 0) start = 0;

            if ((start + Length) > value.Length) return value.Substring(start); //Version wanting the absolute value.

            return value.Substring(start, Length); //Version using all values;
        }
        public static string RemoveValues(string value, List<string> StringsToRemove)
        {
            if (value == null) return "";
            if (StringsToRemove == null || StringsToRemove.Count == 0) return value;

            // Removals are case-sensitive and run in list order on the already reduced text, so
            // one removal can expose a new match. For aabb with ab listed twice, the first pass
            // leaves ab and the second leaves an empty string.
            foreach (string s in StringsToRemove)
            {
                value = value.Replace(s, "");
            }
            return value;
        }

        /// <summary>
        /// Replace text within the value given with the conversionitem information passed in.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="TextMappings"></param>
        /// <returns></returns>
        public static string ReplaceText(string value, List<ConversionItem> TextMappings)
        {
            if (value == null) return "";
            if (TextMappings == null || TextMappings.Count == 0) return value;

            string newValue = value;
            string replaceValue = "⊈⊉";

            // A mapping whose key equals the whole value, ignoring case and surrounding spaces,
            // wins outright. Its Value is returned with no further replacements, and the first
            // such mapping in the list is used.
            if (TextMappings.Count(k => k.Key != null && k.Key.Trim().ToUpper() == newValue.Trim().ToUpper()) > 0)
            {
                newValue = TextMappings.First(k => k.Key != null && k.Key.Trim().ToUpper() == newValue.Trim().ToUpper()).Value;
                return newValue;
            }


            // Otherwise each mapping in turn replaces every case-insensitive occurrence of its
            // key. Occurrences are first swapped for a marker string and only then for the Value,
            // so a Value containing its own key cannot keep the while loop matching; a cat with
            // key cat and value Cats gives a Cats. Later mappings see the text produced by earlier
            // ones.
            foreach (ConversionItem ci in TextMappings)
            {
                if (string.IsNullOrEmpty(ci.Key)) continue;

                while (newValue.ToLower().Contains(ci.Key.ToLower()))
                {
                    int index = newValue.ToLower().IndexOf(ci.Key.ToLower());
                    int length = ci.Key.Length;
                    newValue = newValue.Remove(index, length).Insert(index, replaceValue);
                }
                newValue = newValue.Replace(replaceValue, ci.Value);
            }

            return newValue;
        }

        public static string CheckNumber(string value, NumericGreaterLessThan m)
        {
            // Blank or null text, or null settings, give an empty string rather than Failure.
            if (value == null || value.Trim() == "" || m == null) return "";

            double d = 0d;
            // Parsing uses the current culture. The Failure after the three comparisons is reached
            // when the parsed value is NaN, for which every comparison is false.
            if (double.TryParse(value.Trim(), out d))
            {
                if (d > m.Value) return m.GreaterThan;

                if (d == m.Value) return m.Equal;

                if (d < m.Value) return m.LessThan;

                return m.Failure;
            }

            return m.Failure;
        }

        /// <summary>
        /// Used to parse a value into an implied decimal.  
        /// </summary>
        /// <param name="value">Input value (numbers only)</param>
        /// <param name="Length">Total number of expected digits in the output number</param>
        /// <param name="DecimalLength">Number of expected figits to make up the decimal</param>
        /// <returns></returns>
        public static string FormatImpliedDecimal(string value, int Length, int DecimalLength = 2)
        {
            // Non-digits are stripped, the digits are left-padded with zeros to Length, and the
            // last DecimalLength digits become the fraction: 1234 with Length 6 gives 001234 and
            // then 0012.34. With more digits than Length, those past Length are dropped, so
            // 1234567 gives 1234.56. DecimalLength 0 adds no point.
            string newvalue = TextManipulation.DigitsOnly(value);
            string finalvalue = "";


            while (newvalue.Length < Length)
            {
                newvalue = "0" + newvalue;
            }

            int decimalbreak = Length - DecimalLength;

            finalvalue = newvalue.Substring(0, decimalbreak);

            if (DecimalLength > 0)
            {
                finalvalue += ".";

                finalvalue += newvalue.Substring(decimalbreak, DecimalLength);
            }
            return finalvalue;
        }
    }

}
