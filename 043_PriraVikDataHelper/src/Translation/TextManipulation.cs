/*
 * Static string operations used as manipulation steps; each takes a value and, where needed, a
 * settings object, and returns new text. Most of them treat a null value as "". KeepText and
 * AppendText also correct null texts, and in KeepText a negative index, directly on the settings
 * object, so the caller's object is changed. Index-based helpers differ in base: KeepText's
 * AfterIndex and BeforeIndex count from 0, while Substring, Split and AppendText's InsertAtIndex
 * count from 1. KeepText, AppendText and FormatDate swallow exceptions and return a fallback; the
 * other methods let exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// Start and Length settings, both zero by default.
    /// </summary>
    [Serializable()]
    public class SubStringSettings
    {
        public int Start
        {
            get;
            set;
        }

        public int Length
        {
            get;
            set;
        }

        public SubStringSettings()
        {
            Start = 0;
            Length = 0;
        }
    }
    /// <summary>
    /// Operator to handle text operations
    /// </summary>
    public static class TextManipulation
    {
        /// <summary>
        /// Keeps only the ASCII characters '0' to '9', in their original order. Each digit case
        /// breaks out of the switch to reach the append, while every other character hits continue
        /// and is skipped; "a1-b2.3" gives "123".
        /// </summary>
        public static string DigitsOnly(string value)
        {
            if (value == null)
            {
                return "";
            }
            String returned = "";
            char c;
            foreach (char ss in value)
            {
                c = ss;
                switch (c)
                {
                    case '0':
                        break;
                    case '1':
                        break;
                    case '2':
                        break;
                    case '3':
                        break;
                    case '4':
                        break;
                    case '5':
                        break;
                    case '6':
                        break;
                    case '7':
                        break;
                    case '8':
                        break;
                    case '9':
                        break;
                    default:
                        continue;

                }
                returned += c;
            }
            return returned;
        }
        public static string Clean(string value, CleanString s)
        {
            if (value == null) { return ""; }
            if (s == null) { return value; }

            // Each cleaning mode strips the characters outside an allowed set. In the three alpha
            // modes that set also keeps whitespace and a literal '*', because '*' inside the
            // brackets is not a quantifier.
            switch (s.CleaningType)
            {
                case CleanType.AlphaNumericBasicPunctuation:
                    {
                        value = System.Text.RegularExpressions.Regex.Replace(value, @"[^a-zA-Z0-9.,\s*]", "");
                        break;
                    }
                case CleanType.AlphaNumericOnly:
                    {
                        value = System.Text.RegularExpressions.Regex.Replace(value, @"[^a-zA-Z0-9\s*]", "");
                        break;
                    }
                case CleanType.AlphaOnly:
                    {
                        value = System.Text.RegularExpressions.Regex.Replace(value, @"[^a-zA-Z\s*]", "");
                        break;
                    }
                case CleanType.NumericDecimalsOnly:
                    {
                        value = System.Text.RegularExpressions.Regex.Replace(value, @"[^\d.]", "");  //replace all non digits and non decimal marks
                        bool hasdecimal = false; // keep track of instance of . seprators
                        String val2 = "";
                        foreach (var c in value) // iterate the string to remove the extra decimals
                        {
                            // Only the first '.' survives, so "1.2.3" becomes "1.23" and "..5"
                            // becomes ".5".
                            if (Char.IsDigit(c))
                            {
                                val2 += c;
                            }
                            else
                                if (c == '.')
                                {
                                    if (!hasdecimal)
                                    {
                                        hasdecimal = true;
                                        val2 += '.';
                                    }

                                }
                        }
                        value = val2.Trim();
                        break;
                    }
                case CleanType.NumericOnly:
                    {
                        value = System.Text.RegularExpressions.Regex.Replace(value, @"[^\d]", "");
                        break;
                    }
                case CleanType.RegularExpressions:
                    {
                        // RegEx and ReplacementValue come straight from the settings; an invalid
                        // pattern throws to the caller.
                        value = System.Text.RegularExpressions.Regex.Replace(value, s.RegEx, s.ReplacementValue);
                        break;
                    }
                case CleanType.RemoveText:
                    {
                        value = TextManipulation.RemoveValues(value, s.TextToRemove);
                        break;
                    }
                default:
                    {
                        break;
                    }

            }

            return value;
        }
        public static string KeepText(string value, KeepText keep)
        {
            if (value == null) { return ""; }
            if (keep == null) { return value; }
            // The settings object is corrected in place: a null Text becomes "" and a negative
            // Index becomes 0.
            if (keep.Text == null) { keep.Text = ""; }
            if (keep.Index < 0) { keep.Index = 0; }
            try
            {
                switch (keep.KeepType)
                {
                    // AfterIndex and BeforeIndex split at a zero-based position: for "abcdef" with
                    // Index 2 they give "cdef" and "ab". On a value no longer than Index,
                    // AfterIndex gives "" and BeforeIndex gives the whole value.
                    case KeepTextType.AfterIndex:
                        {
                            if (value.Length > keep.Index)
                            {
                                return value.Substring(keep.Index);
                            }
                            return "";
                        }
                    case KeepTextType.BeforeIndex:
                        {
                            if (value.Length > keep.Index)
                            {
                                return value.Substring(0, keep.Index);
                            }
                            return value;
                        }
                    // The Char modes find the first occurrence of Text, ignoring case, and drop
                    // it: "Name: Bob" with Text ":" gives " Bob" for AfterChar and "Name" for
                    // BeforeChar. When Text is absent the whole value is returned.
                    case KeepTextType.AfterChar:
                        {
                            if (value.ToLower().Contains(keep.Text.ToLower()))
                            {
                                int ind = value.ToLower().IndexOf(keep.Text.ToLower());
                                return value.Substring(ind + keep.Text.Length);
                            }
                            return value;
                        }
                    case KeepTextType.BeforeChar:
                        {
                            if (value.ToLower().Contains(keep.Text.ToLower()))
                            {
                                int ind = value.ToLower().IndexOf(keep.Text.ToLower());
                                return value.Substring(0, ind);
                            }
                            return value;
                        }
                    // KeepFirst and KeepLast return the whole value when it is shorter than
                    // Length; with Length 3, "abcdef" gives "abc" and "def".
                    case KeepTextType.KeepFirst:
                        {
                            if (value.Length < keep.Length)
                            {
                                return value;
                            }
                            return value.Substring(0, keep.Length);
                        }
                    case KeepTextType.KeepLast:
                        {
                            if (value.Length > keep.Length)
                            {
                                return value.Substring(value.Length - keep.Length);
                            }
                            return value;
                        }
                    case KeepTextType.KeepBetweenIndexes:
                        {
                            // Uses the one-based Substring helper below, with Index as the start.
                            return Substring(value, keep.Index, keep.Length);
                        }
                    case KeepTextType.KeepBetweenText:
                        {
                            if (keep.Text == null || keep.Text == "")
                            {
                                return value;
                            }
                            if (keep.Text2 == null || keep.Text2 == "")
                            {
                                return value;
                            }
                            // Text is found from the left and Text2 from the right, both ignoring
                            // case, and what lies between them is kept: "x<ab>c>y" with "<" and
                            // ">" gives "ab>c". When Text2 is absent or not after Text, everything
                            // after Text is kept; when Text is absent the value is returned
                            // unchanged.
                            int foundS = value.ToLower().IndexOf(keep.Text.ToLower());
                            if (foundS > -1)
                            {
                                foundS = foundS + keep.Text.Length;
                                int foundT = value.ToLower().LastIndexOf(keep.Text2.ToLower());
                                if (foundT - foundS > 0)
                                {
                                    return value.Substring(foundS, (foundT - foundS));
                                }
                                return value.Substring(foundS);
                            }
                            break;
                        }
                }
            }
            catch (Exception ex) { }
            // Any exception, such as one from a negative Length, ends here, and the value comes
            // back unchanged.
            return value;
        }
        public static string AppendText(string value, AddText add)
        {
            if (value == null)
            {
                value = "";
            }
            if (add == null) { return value; }
            // The settings object is changed in place: a null SearchText or Text becomes "", and
            // in the padding modes a blank Text becomes a single space.
            if (add.SearchText == null) { add.SearchText = ""; }
            if (add.Text == null) { add.Text = ""; }
            if (add.InsertType == InsertTextType.AppendToAchiveLengthBack || add.InsertType == InsertTextType.AppendToAchiveLengthFront)
            {
                if (add.Text == null || add.Text.Trim() == "")
                {
                    add.Text = " "; // make sure that a space exists in the returned string, otherwise the loop below will never terminate
                }
            }
            try
            {
                switch (add.InsertType)
                {
                    case InsertTextType.InsertAtEnd:
                        {
                            return value + add.Text;
                        }
                    case InsertTextType.InsertAtFront:
                        {
                            return add.Text + value;
                        }
                    // InsertAtIndex counts from 1: "abcd" with Index 2 and Text "-" gives "a-bcd".
                    // When the value is no longer than Index, the text is appended instead; with
                    // an Index of 0 or below the insert throws, and the catch returns the value
                    // unchanged.
                    case InsertTextType.InsertAtIndex:
                        {
                            if (value.Length > add.Index)
                            {
                                return value.Insert(add.Index - 1, add.Text);
                            }
                            return value + add.Text;
                        }
                    // Padding repeats Text whole until the length is at least Length, so it can
                    // overshoot: "7" padded at the front to 3 with "0" gives "007", but padded at
                    // the back to 4 with "ab" gives "7abab".
                    case InsertTextType.AppendToAchiveLengthBack:
                        {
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
                    // The Text modes find the first occurrence of SearchText, ignoring case, and
                    // insert just after it (Back) or just before it (Front): "abXcd" with "x" and
                    // "-" gives "abX-cd" or "ab-Xcd". Without a match the value is unchanged.
                    case InsertTextType.InsertAtTextBack:
                        {
                            if (value.ToLower().Contains(add.SearchText.ToLower()))
                            {
                                int index = value.ToLower().IndexOf(add.SearchText.ToLower());
                                index = index + add.SearchText.Length;
                                return value.Insert(index, add.Text);
                            }
                            return value;
                        }
                    case InsertTextType.InsertAtTextFront:
                        {
                            if (value.ToLower().Contains(add.SearchText.ToLower()))
                            {
                                int index = value.ToLower().IndexOf(add.SearchText.ToLower());
                                return value.Insert(index, add.Text);
                            }
                            return value;
                        }
                }
            }
            catch (Exception ex)
            { }
            return value;
        }
        public static string FormatDate(string value, string inputFormat, string outputFormat)
        {
            // Stays "" when parsing fails, so an unparseable date gives "". It is filled with the
            // parsed date's default rendering just before formatting, so an invalid outputFormat
            // that throws yields that rendering instead.
            string returneddatestampinput = "";
            try
            {
                // With no input format the value is parsed loosely under the current culture;
                // otherwise it must match inputFormat exactly under the invariant culture.
                if (inputFormat == null || inputFormat == "")
                {
                    DateTime temp;
                    if (DateTime.TryParse(value, out temp))
                    {
                        returneddatestampinput = temp.ToString();
                        return temp.ToString(outputFormat);
                    }

                }
                else
                {
                    var provider = System.Globalization.CultureInfo.InvariantCulture;
                    DateTime dt;
                    if (DateTime.TryParseExact(value, inputFormat, provider, System.Globalization.DateTimeStyles.None, out dt))
                    {
                        returneddatestampinput = dt.ToString();
                        return dt.ToString(outputFormat);
                    }
                }
            }
            catch (Exception ex) { }
            return returneddatestampinput;
        }
        public static string ToLower(string value)
        {
            if (value == null) { return ""; }
            return value.ToLower();
        }
        public static string ToProper(string value)
        {
            if (value == null) { return ""; }
            // Lowering first matters because ToTitleCase leaves all-uppercase words unchanged, so
            // "HELLO WORLD" would otherwise stay as is; with it the result is "Hello World".
            // Casing rules come from the current thread's culture.
            value = value.ToLower();
            System.Globalization.CultureInfo cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Globalization.TextInfo textInfo = cultureInfo.TextInfo;
            return textInfo.ToTitleCase(value);
        }
        public static string ToUpper(string value)
        {
            if (value == null) { return ""; }
            return value.ToUpper();
        }
        /// <summary>
        /// Splits on the whole SplitValue string and returns the piece at desiredIndex, counting
        /// from 1: "a,b,c" with "," and index 2 gives "b", and index 4 gives "". With
        /// returnAllAfterIndex, the pieces from that index on are rejoined, giving "b,c".
        /// </summary>
        public static string Split(string value, string SplitValue, int desiredIndex = 1, bool returnAllAfterIndex = false)
        {
            if (value == null) { return ""; }
            if (returnAllAfterIndex)
            {
                string returnedstuff = "";
                string[] arr;
                arr = value.Split(new string[] { SplitValue }, StringSplitOptions.None);
                for (int i = desiredIndex - 1; i < arr.Length; i++)
                {
                    returnedstuff += arr[i] + SplitValue;
                }
                // Each piece was followed by SplitValue, so one trailing copy is removed; an index
                // past the last piece leaves the result as "".
                if (returnedstuff.EndsWith(SplitValue))
                {
                    returnedstuff = returnedstuff.Substring(0, returnedstuff.Length - SplitValue.Length);
                }
                return returnedstuff;

            }
            string[] arr2;
            arr2 = value.Split(new string[] { SplitValue }, StringSplitOptions.None);
            if (arr2.Length >= desiredIndex)
            {
                return arr2[desiredIndex - 1];
            }
            return "";
        }

        /// <summary>
        /// Start counts from 1, and anything below 1 means the first character; Length is cut at
        /// the end of the value. "abcdef" with Start 2 and Length 3 gives "bcd", with Start 2 and
        /// Length 10 gives "bcdef", and with Start 8 gives "".
        /// </summary>
        public static string Substring(string value, int Start, int Length)
        {
            if (value == null) { return ""; }
            if (value.Length < Start) { return ""; }
            int Index = Start - 1;
            if (Index < 0)
            {
                Index = 0;
            }
            if (Index + Length > value.Length)
            {
                return value.Substring(Index);
            }
            return value.Substring(Index, Length);
        }

        /// <summary>
        /// Removes every occurrence of each listed string in list order, matching case exactly. A
        /// later removal sees the result of earlier ones, so removing "b" and then "ac" turns "abc"
        /// into "".
        /// </summary>
        public static string RemoveValues(string value, List<string> StringsToRemove)
        {
            if (value == null) { return ""; }
            if (StringsToRemove == null || StringsToRemove.Count == 0)
            {
                return value;
            }
            foreach (String val in StringsToRemove)
            {
                value = value.Replace(val, "");
            }
            return value;
        }


        /// <summary>
        /// Two passes over the mappings, both ignoring case. First, if the whole value equals a
        /// key, that mapping's Value is returned at once, and the first such mapping wins.
        /// Otherwise every occurrence of each key is replaced in list order, each mapping working
        /// on the previous one's result: "Hello World" with world→Earth gives "Hello Earth".
        /// </summary>
        public static string ReplaceText(string value, List<ConversionItem> TextMappings)
        {
            if (value == null) { return ""; }
            if (TextMappings == null || TextMappings.Count == 0)
            {
                return value;
            }
            String retVal = value;
            foreach (ConversionItem ti in TextMappings)
            {
                if (ti.Key != null && retVal.ToUpper() == ti.Key.ToUpper())
                {
                    return ti.Value;
                }
            }
            foreach (ConversionItem ti in TextMappings)
            {
                // An empty key would match at every position, so it is skipped, as is a missing one.
                if (string.IsNullOrEmpty(ti.Key))
                {
                    continue;
                }
                int index = retVal.ToLower().IndexOf(ti.Key.ToLower());
                while (index > -1)
                {
                    int count = ti.Key.Length;
                    retVal = retVal.Remove(index, count).Insert(index, ti.Value);
                    // The search resumes after the inserted text, so a Value that contains its own
                    // Key is not replaced again and the loop ends.
                    index = retVal.ToLower().IndexOf(ti.Key.ToLower(), index + ti.Value.Length);
                }
            }
            return retVal;
        }
        /// <summary>
        /// check the incoming test number against a list of settings to determine which text value to return
        /// </summary>
        public static string CheckNumber(string value, NumericGreaterLessThan m)
        {
            // Null or blank input and missing settings give "" rather than Failure.
            if (value == null || value.Trim() == "" || m == null)
            {
                return "";
            }
            double toCheck = 0.0;
            // Parsing uses the current culture after trimming; an unparseable value returns
            // Failure.
            if (double.TryParse(value.Trim(), out toCheck))
            {
                if (toCheck > m.Value)
                {
                    return m.GreaterThan;
                }
                if (toCheck == m.Value)
                {
                    return m.Equal;
                }
                if (toCheck < m.Value)
                {
                    return m.LessThan;
                }
                // Reached only when no comparison holds, which happens when the text parses to
                // NaN, since NaN compares false with every Value.
                return m.Failure;
            }
            return m.Failure;
        }


        /// <summary>
        /// format the incoming number using traditional rules based on the number of integer based digits, then using the decimal value report, append the decimal
        /// </summary>
        public static string FormatImpliedDecimal(string value, int Length, int DecimalLength = 2)
        {
            // Non-digits are dropped, and the digits are left-padded with zeros to Length. The
            // first Length minus DecimalLength digits form the whole part and the next
            // DecimalLength digits the fraction: "12345" with Length 7 becomes "0012345" and so
            // "00123.45". Digits past Length are dropped, so "123456789" with Length 5 gives
            // "123.45".
            string justNumbers = DigitsOnly(value);
            string returnedValue = "";
            while (justNumbers.Length < Length)
            {
                justNumbers = "0" + justNumbers;
            }
            int SubLength = Length - DecimalLength;
            returnedValue = justNumbers.Substring(0, SubLength);
            // With a DecimalLength of 0, no decimal point is written.
            if (DecimalLength > 0)
            {
                returnedValue = returnedValue + ".";
                returnedValue = returnedValue + justNumbers.Substring(SubLength, DecimalLength);
            }
            return returnedValue;
        }
    }
}
