/*
 * Stores one text manipulation step as an enum type plus a BinaryFormatter blob holding that
 * type's settings object. SetObject serializes the settings and clears the cached copy. GetObject
 * deserializes on demand and caches the result, and TranslationName, ValToString and Apply all
 * read through it. TranslationName and ValToString build display text, while Apply turns an input
 * value into the output string for the selected type. Apply delegates to saved translations and
 * compiled scripts passed in by the caller. The rest of the file holds the serializable settings
 * classes and a WPF converter that shows enum Description attributes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// The Translation item will be resulted in a Binary serialized item
    /// Each different type of translation type will convert it's corresponding
    /// configuration setting to a binary format.
    /// 
    /// The one advantage to this is that if a larger setting is saved in the 
    /// future, the object can change and it won't break the calls that are  
    /// being made.
    /// 
    /// The translations to be saved will include:
    /// 
    /// Adjust Case  
    /// Text Conversion   
    /// Date Format   
    /// Remove Text/Spas   
    /// Insert Text   
    /// Trim Data   
    /// Substring 
    /// Split Text By Character 
    /// Null-Empty String Default
    /// 
    /// Each Configuration set will Binary Serialize and 
    /// will de-serialize on the page by calling the appropriate
    /// conversion Method.
    /// 
    /// The manipulation choices message will also be displayed
    /// based on the enum value.
    /// </summary>

    [Serializable]
    public class TranslationItem
    {

        /// <summary>
        /// Constructor for the translation item that sets up the
        /// initial values on load.
        /// The ID is created on load and doesn't change for the translation.
        /// </summary>
        public TranslationItem()
        {
            // The new item does nothing (Apply returns the input unchanged) and has no settings
            // until SetObject is called. The GUID is created once here and is never changed by
            // this class.
            this.ManipulationType = Manipulations.None;
            this.TranslationData = null;
            this.TranslationID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Binary representation of a Serialized object that will change depending
        /// on the translation type setting
        /// </summary>
        public byte[] TranslationData { get; set; }

        /// <summary>
        /// ID used to locate the translation that will be manipulated through the
        /// DataHelper interface
        /// </summary>
        public string TranslationID { get; set; }

        /// <summary>
        /// Enum value of the manipulation that needs to occur.
        /// </summary>
        public Manipulations ManipulationType { get; set; }

        /// <summary>
        /// String value representation of the enum type.
        /// </summary>
        public string TranslationName
        {
            // The name comes from one of three sources. Saved translations and C# scripts read
            // their name from the deserialized settings. Every other type uses the enum field's
            // DescriptionAttribute, or the bare enum name when the field has no attributes.
            get
            {
                try
                {
                    // Get the description value from the Enum
                    // Show a friendly name if possible
                    if(this.ManipulationType == Manipulations.SavedTranslation)
                    {
                        // A failed deserialization or a settings object of the wrong type throws
                        // here. The catch below turns that into "Unknown Translation".
                        object o = this.GetObject();
                        if (o == null)
                        {
                            return "Saved Translation: Error settings can't load!";
                        }
                        SavedTranslationSetting setting = (SavedTranslationSetting)o;

                        return "Saved Translation: " + setting.TranslationName;
                    }

                    if (this.ManipulationType == Manipulations.CSharpCode)
                    {
                        object o = this.GetObject();
                        if (o == null)
                        {
                            return "Unknown Translation";
                        }
                        CustomScriptMapping setting = (CustomScriptMapping)o;

                        return "C# Script: " + setting.Name;
                    }

                    // Reflection looks up the enum member by its name. A value that matches no
                    // named member, such as a cast integer, gives a null FieldInfo and falls
                    // through to "Unknown Translation".
                    FieldInfo fi = this.ManipulationType.GetType().GetField(this.ManipulationType.ToString());

                    if (fi != null)
                    {
                        object[] attributes = fi.GetCustomAttributes(false);

                        // If the field has attributes but none is a DescriptionAttribute, the loop
                        // ends without returning and the result is "Unknown Translation", not the
                        // enum name.
                        if (attributes.Length == 0)
                        {
                            return this.ManipulationType.ToString();
                        }
                        else
                        {
                            Type descriptionAttributeType = typeof(DescriptionAttribute);
                            foreach (Object attr in attributes)
                            {
                                if (attr.GetType() == descriptionAttributeType)
                                {
                                    return ((DescriptionAttribute)attr).Description;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // IGNORE!!!!!
                    // return unknown translation
                }

                return "Unknown Translation";
            }
        }

        public bool RequiresMoreData
        {
            get
            {
                // Lists the types whose Apply path reads a settings object from TranslationData.
                // Every other type, including None, reports false.
                switch (this.ManipulationType)
                {
                    case Manipulations.CleanText:
                    case Manipulations.Contains:
                    case Manipulations.AdjustCase:
                    case Manipulations.DateFormat:
                    case Manipulations.DefaultNullOrEmptyString:
                    case Manipulations.ImpliedDecimal:
                    case Manipulations.NumericGreaterThanLassThen:
                    case Manipulations.Split:
                    case Manipulations.TextConversion:
                    case Manipulations.TrimItem:
                    case Manipulations.CSharpCode:
                    case Manipulations.SavedTranslation:
                    case Manipulations.Concatenation:
                    case Manipulations.AddText:
                    case Manipulations.KeepText:
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Serializes an object to a binary object
        /// to store in a Byte[] array
        /// </summary>
        /// <param name="o"></param>
        public void SetObject(object o)
        {
            // The cache is cleared before storing new bytes, so a later GetObject cannot return
            // the object deserialized from the previous settings.
            objectLoaded = false;
            this.loadedObject = null;

            if( o == null)
            {
                // Null is stored as an empty array rather than null. GetObject treats both as "no
                // settings" and returns null.
                this.TranslationData = new byte[0];
                return;
            }
            // Create the stream to write to memory
            using (MemoryStream ms = new MemoryStream())
            {
                // Create the formatter for the serialization action
                BinaryFormatter bf = new BinaryFormatter();

                // Write the stream with the serialized data to memory
                bf.Serialize(ms, o);

                // Convert to the array for the translation
                this.TranslationData = ms.ToArray();
            }
        }

        /// <summary>
        /// Is used to load and store the object for multiple callse
        /// </summary>
        private bool objectLoaded { get; set; }
        /// <summary>
        /// Holds the last deserialized settings. It is valid only while objectLoaded is true.
        /// </summary>
        private object loadedObject { get; set; }

        /// <summary>
        /// Resets the memory loaded object (IE, changing config of translations)
        /// </summary>
        public void ResetLoaded()
        {
            // Needed when the settings object returned by GetObject has been edited in memory, or
            // when other code may have changed TranslationData. The next GetObject then rebuilds
            // the object from the stored bytes.
            loadedObject = null;
            objectLoaded = false;
        }

        /// <summary>
        /// Deserializes a binary object container to the expected .NET Type 
        /// </summary>
        /// <returns></returns>
        public object GetObject()
        {
            // Deserialization happens at most once per load. Later calls return the same instance,
            // so changes made to it are visible to every caller until ResetLoaded or SetObject
            // clears it.
            if (!objectLoaded)
            {
                // If we don't have binary data, return a null
                if (this.TranslationData == null || this.TranslationData.Length == 0)
                {
                    // No bytes does not set objectLoaded, so each call re-checks TranslationData.
                    // Bytes assigned later are picked up without a reset.
                    this.loadedObject = null;
                }
                else
                {

                    // Create the stream to read to memory
                    using (MemoryStream ms = new MemoryStream(this.TranslationData))
                    {
                        // Create the formatter for the serialization action
                        BinaryFormatter bf = new BinaryFormatter();

                        // Deserialize the memory to an object
                        loadedObject = bf.Deserialize(ms);
                        objectLoaded = true;
                    }
                }
            }


            // Return the loaded object
            return this.loadedObject;
        }

        /// <summary>
        /// Returns a string representation of the object only (Not the name of the translation)
        /// </summary>
        public string ValToString
        {
            get
            {
                // Uses the cached object if one is present, otherwise loads it. GetObject makes
                // the same check, so both branches give the same result.
                object o = null;
                if (objectLoaded)
                {
                    o = loadedObject;
                }
                else
                {
                    o = this.GetObject();
                }
                // Produces a function-call style summary of the settings for display next to a
                // column name. A missing settings object returns a fixed placeholder for that type
                // instead of throwing.
                switch (this.ManipulationType)
                {
                    case Manipulations.DefaultNullOrEmptyString:
                        if (o == null)
                        {
                            return "ReplaceEmptyNullValues()";
                        }
                        else
                        {
                            DefaultEmptyString d = (DefaultEmptyString)o;
                            // Example: a replacement value of N/A renders as
                            // ReplaceEmptyNullValues(`N/A`).
                            return "ReplaceEmptyNullValues(`" + d.ReplacementValue + "`)";
                        }
                    case Manipulations.AdjustCase:
                        if (o == null)
                        {
                            return "UnknownCase()";
                        }
                        CaseAdjustment c = (CaseAdjustment)o;
                        switch (c.CaseType)
                        {
                            case CaseTypes.UCase:
                                return "UpperCase()";
                            case CaseTypes.LCase:
                                return "LowerCase()";
                            case CaseTypes.Proper:
                                return "ProperCase()";
                            default:
                                return "UnknownCase()";
                        }
                    case Manipulations.TrimItem:
                        if (o == null)
                        {
                            return "UnknownTrim()";
                        }

                        Trim t = (Trim)o;

                        switch (t.TrimingType)
                        {
                            case TrimType.PreventInitialTrim:
                                return "PreventTrimOnRead()";
                            case TrimType.All:
                                return "TrimRightLeftCurrentValue()";
                            case TrimType.Right:
                                return "TrimRightCurrentValue()";
                            case TrimType.Left:
                                return "TrimLeftCurrentValue()";
                            default:
                                return "UnknownTrim()";
                        }


                    case Manipulations.NumericGreaterThanLassThen:
                        return "NumericiGreaterThanLessThanEval()";

                    case Manipulations.ImpliedDecimal:
                        if (o == null)
                        {
                            return "ReplaceEmptyNullValues()";
                        }
                        else
                        {
                            ImpliedDecimalSettings i = (ImpliedDecimalSettings)o;
                            // Example: Length 8 and DecimalLength 2 render as "FormatImplied(
                            // 8.2)".
                            return "FormatImplied( " + i.Length + "." + i.DecimalLength + ")";
                        }
                    case Manipulations.Split:
                        if (o == null)
                        {
                            return "Split()";
                        }

                        SplitSettings s = (SplitSettings)o;

                        // Example: a comma separator and index 2 render as "Split(`,`, Index=2)".
                        return "Split(`" + s.SplitValue + "`, Index=" + s.Index + ")";

                    case Manipulations.TextConversion:
                        return "TextReplace()";



                    case Manipulations.DateFormat:
                        if (o == null)
                        {
                            return "DateCast()";
                        }
                        DateTranslationMapping m = (DateTranslationMapping)o;
                        // An empty InputFormat renders as two back-quotes, for example DateCast(
                        // ``,`MM/dd/yyyy`).
                        return "DateCast( `" + m.InputFormat + "`,`" + m.OutputFormat + "`)";



                    case Manipulations.CSharpCode:
                        return "CSharp.Modify()";


                    case Manipulations.Contains:
                        if (o == null)
                        {
                            return "Contains()";
                        }

                        TextCompare ct = (TextCompare)o;
                        switch (ct.ContainmentType)
                        {
                            case TextContainmentType.EndsWith:
                                return "EndsWith(`" + ct.SearchText + "`,`" + ct.ReplacementText + "`)";
                            case TextContainmentType.In:
                                return "Contains(`" + ct.SearchText + "`,`" + ct.ReplacementText + "`)";
                            case TextContainmentType.StartsWith:
                                return "StartsWith(`" + ct.SearchText + "`,`" + ct.ReplacementText + "`)";
                            default:
                                return "Contains (!!! Error)";
                        }

                    case Manipulations.SavedTranslation:
                        if (o == null)
                        {
                            // The text notes that the settings are missing.
                            return "Saved:  Settings are missing!";
                        }
                        SavedTranslationSetting sts = (SavedTranslationSetting)o;

                        return "Saved:" + sts.TranslationName + "()";

                    case Manipulations.AddText:
                        if (o == null)
                        {
                            return "Append Text (ERROR!!)";
                        }
                        // Each insert mode gets its own pseudo-call, which shows Text together
                        // with the field that mode uses: Length, Index or SearchText.
                        AddText at = (AddText)o;
                        switch (at.InsertType)
                        {
                            case InsertTextType.AppendToAchiveLengthBack:
                                return "AppendText(`" + at.Text + "`, `Front`, " + at.Length.ToString() + ")";
                            case InsertTextType.AppendToAchiveLengthFront:
                                return "AppendText(`" + at.Text + "`, `End`, " + at.Length.ToString() + ")";
                            case InsertTextType.InsertAtEnd:
                                return "AppendTextEnd(`" + at.Text + "`)";
                            case InsertTextType.InsertAtFront:
                                return "AppendTextFront(`" + at.Text + "`)";
                            case InsertTextType.InsertAtIndex:
                                return "InsertTextIndex(" + at.Index.ToString() + ",`" + at.Text + "`)";
                            case InsertTextType.InsertAtTextBack:
                                return "InsertAfterTextMarker(`" + at.SearchText + "`,`" + at.Text + "`)";
                            case InsertTextType.InsertAtTextFront:
                                return "InsertBeforeTextMarker(`" + at.SearchText + "`,`" + at.Text + "`)";
                            default:
                                return "UnknownInsertText()";
                        }
                    case Manipulations.KeepText:
                        if (o == null)
                        {
                            return "Keep Text (ERROR!!)";
                        }
                        KeepText k = (KeepText)o;
                        switch (k.KeepType)
                        {
                            case KeepTextType.AfterChar:
                                return "KeepAfterString(`" + k.Text + "`)";
                            case KeepTextType.AfterIndex:
                                return "KeepAfterIndex(" + k.Index.ToString() + ")";
                            case KeepTextType.BeforeChar:
                                return "KeepBeforeString(`" + k.Text + "`)";
                            case KeepTextType.BeforeIndex:
                                return "KeepBeforeIndex(" + k.Index + ")";
                            case KeepTextType.KeepBetweenIndexes:
                                return "KeepBetweenIndexAndLength(" + k.Index + ", " + k.Length + ")";
                            // KeepBetweenText shows both markers, Text as the first argument and
                            // Text2 as the second.
                            case KeepTextType.KeepBetweenText:
                                return "KeepBetweenText(`" + k.Text + "`,`" + k.Text2 + "`)";
                            case KeepTextType.KeepFirst:
                                return "KeepFirstChars(" + k.Length + ")";
                            case KeepTextType.KeepLast:
                                return "KeepLastChars (" + k.Length + ")";
                            default:
                                return "UnknownKeep( ERROR !!!)";
                        }
                    case Manipulations.CleanText:
                        if (o != null)
                        {
                            CleanString cs = (CleanString)o;
                            if (cs.CleaningType == CleanType.RegularExpressions)
                            {
                                return "RegEx (`" + cs.RegEx + "`,`" + cs.ReplacementValue + "`)";
                            }
                            else if (cs.CleaningType == CleanType.RemoveText)
                            {
                                // Each entry is back-quoted and followed by a comma, and the last
                                // comma is removed. For example, entries - and / render as
                                // RemoveText(`-`,`/`), and an empty list renders as RemoveText().
                                string txt = "RemoveText(";
                                foreach (string txt2 in cs.TextToRemove)
                                {
                                    txt += "`" + txt2 + "`,";
                                }
                                if (txt.EndsWith(","))
                                {
                                    txt = txt.Substring(0, txt.Length - 1);
                                }
                                return txt + ")";
                            }
                            else
                            {
                                // Other cleaning modes have no parameters to show, so only the
                                // enum name is rendered, for example AlphaNumericOnly().
                                return cs.CleaningType.ToString() + "()";
                            }
                        }
                        else
                        {
                            return "CleanText()";
                        }
                    default:
                        return "Unknown()";
                }
            }
        }
        /// <summary>
        /// Method used to apply a translation to a target data element.
        /// This updates the code to use a serialized translation item to
        /// call .Net functions based upon the type of translation that was
        /// saved from the translation screen
        /// 
        /// This has to follow the translations Enum value
        /// Since we don't have access to the DataHelper, we pass any translations
        /// that are required to the calls
        /// </summary>
        public string Apply(object o, List<CustomTranslation> ScriptedTranslations, List<SavedTranslation> SavedTranslations)
        {

            // Null input gives an empty string for every type. The exception is
            // DefaultNullOrEmptyString, which gives its stored replacement, or an empty string
            // when it has no settings.
            if (o == null)
            {
                if (this.ManipulationType == Manipulations.DefaultNullOrEmptyString)
                {
                    object hold = this.GetObject();
                    if (hold != null)
                    {
                        return ((DefaultEmptyString)hold).ReplacementValue;
                    }
                    else
                    {
                        return "";
                    }
                }
                return "";
            }

            // From here on every manipulation works on the input's ToString() text. A case that
            // breaks out of the switch without returning leaves that text unchanged (see the
            // return at the end).
            string val = o.ToString();
            switch (this.ManipulationType)
            {
                case Manipulations.SavedTranslation:
                    {
                        // Removed the trim/upper command on the data because
                        // it could be changing the values of the string.
                        if (SavedTranslations == null || SavedTranslations.Count == 0)
                        {
                            return val;
                        }


                        object hold = this.GetObject();
                        if (hold != null)
                        {
                            SavedTranslationSetting setting = (SavedTranslationSetting)hold;
                            // The matching saved translation is found by GUID, and its Apply is
                            // called with the same value and lists. A saved translation that
                            // refers back to this one would recurse again, and nothing in this
                            // method stops that.
                            if (SavedTranslations.Count(k => k.TranslationGUID == setting.TranslationGUID) > 0)
                            {
                                // Apply that translation
                                return SavedTranslations.FirstOrDefault(k => k.TranslationGUID == setting.TranslationGUID).Apply(o, ScriptedTranslations, SavedTranslations);
                            }
                        }
                        break;
                    }
                case Manipulations.AddText:
                    {
                        // Don't work with it
                        if (val == null)
                        {
                            // This only returns when ToString() gave null. Missing settings break
                            // out of the switch, and the original text is returned.
                            return val;
                        }
                        object hold = this.GetObject();
                        if (hold != null)
                        {
                            AddText t = (AddText)hold;
                            return TextManipulation.AppendText(val, t);
                        }
                        break;
                    }
                case Manipulations.KeepText:
                    {
                        // Don't work with it
                        if (val == null)
                        {
                            return val;
                        }
                        object hold = this.GetObject();
                        if (hold != null)
                        {
                            KeepText kt = (KeepText)hold;
                            return TextManipulation.KeepText(val, kt);
                        }
                        break;
                    }
                case Manipulations.Contains:
                    {
                        // Blank or whitespace-only values return unchanged and are never matched
                        // against the search text.
                        if (val == null || val.Trim() == "")
                        {
                            return val;
                        }

                        object hold = this.GetObject();
                        if (hold != null)
                        {
                            TextCompare tc = (TextCompare)hold;
                            // The comparison ignores case and surrounding whitespace on both
                            // sides. Example: "  Acme Corp " with StartsWith and search "ACME"
                            // matches and returns the replacement text. A value that does not
                            // match returns the original, untrimmed text.
                            string input = val.ToLower().Trim();
                            string compareTo = tc.SearchText.Trim().ToLower();
                            switch (tc.ContainmentType)
                            {
                                case TextContainmentType.EndsWith:
                                    if (input.EndsWith(compareTo))
                                    {
                                        return tc.ReplacementText;
                                    }
                                    break;
                                case TextContainmentType.In:
                                    if (input.Contains(compareTo))
                                    {
                                        return tc.ReplacementText;
                                    }
                                    break;
                                case TextContainmentType.StartsWith:
                                    if (input.StartsWith(compareTo))
                                    {
                                        return tc.ReplacementText;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;
                    }
                case Manipulations.DateFormat:
                    {
                        object hold = this.GetObject();
                        if (hold != null)
                        {
                            DateTranslationMapping d = (DateTranslationMapping)hold;
                            return TextManipulation.FormatDate(val, d.InputFormat, d.OutputFormat);
                        }
                        break;
                    }
                case Manipulations.DefaultNullOrEmptyString:
                    {
                        // Whitespace-only text counts as empty here, so "   " is replaced. The
                        // null-input case was already handled at the top of the method.
                        if (val == null || val.Trim() == "")
                        {
                            object hold = this.GetObject();
                            if (hold != null)
                            {
                                return ((DefaultEmptyString)hold).ReplacementValue;
                            }
                        }
                        return val;

                    }
                case Manipulations.ImpliedDecimal:
                    {
                        if (val == null || val.Trim() == "")
                        {
                            return val;
                        }

                        // Not a number, we leave.
                        long temp = 0;
                        if (long.TryParse(val, out temp))
                        {
                            object hold = this.GetObject();
                            if (hold != null)
                            {
                                ImpliedDecimalSettings i = (ImpliedDecimalSettings)hold;
                                return TextManipulation.FormatImpliedDecimal(val, i.Length, i.DecimalLength);
                            }
                        }
                        break;
                    }
                case Manipulations.NumericGreaterThanLassThen:
                    {
                        object hold = this.GetObject();
                        if (hold != null)
                        {
                            NumericGreaterLessThan g = (NumericGreaterLessThan)hold;
                            return TextManipulation.CheckNumber(val, g);
                        }
                        break;
                    }
                case Manipulations.CleanText:
                    {
                        object hold = this.GetObject();
                        if (hold != null)
                        {
                            CleanString cs = (CleanString)hold;
                            return TextManipulation.Clean(val, cs);
                        }
                        break;
                    }
                case Manipulations.TrimItem:
                    {
                        object hold = this.GetObject();
                        // No settings means no trim: the text is returned as read.
                        if (val == null || hold == null)
                        {
                            return val;
                        }

                        Trim t = (Trim)hold;
                        switch (t.TrimingType)
                        {
                            // This mode returns the text untouched; its effect on reading data
                            // lies in code that calls this class.
                            case TrimType.PreventInitialTrim:
                                return val;
                            case TrimType.All:
                                return val.Trim();
                            case TrimType.Right:
                                return val.TrimEnd();
                            case TrimType.Left:
                                return val.TrimStart();
                        }
                        // An unlisted trim type reaches this break and returns the text unchanged.
                        break;
                    }
                case Manipulations.Split:
                    {
                        object hold = this.GetObject();
                        if (hold != null)
                        {
                            SplitSettings s = (SplitSettings)hold;
                            return TextManipulation.Split(val, s.SplitValue, s.Index, s.ReturnEverythingafterIndex);
                        }
                        break;
                    }
                case Manipulations.TextConversion:
                    {
                        object hold = this.GetObject();
                        if (hold != null)
                        {
                            // The settings for this type are a List of ConversionItem key/value
                            // pairs. A different stored type makes this cast throw.
                            List<ConversionItem> conversionItems = (List<ConversionItem>)hold;
                            return TextManipulation.ReplaceText(val, conversionItems);
                        }
                        break;
                    }
                case Manipulations.AdjustCase:
                    {

                        object hold = this.GetObject();
                        if (hold != null)
                        {
                            // A case type other than UCase, LCase or Proper falls out of the inner
                            // switch and breaks with the text unchanged.
                            CaseAdjustment c = (CaseAdjustment)hold;
                            switch (c.CaseType)
                            {
                                case CaseTypes.UCase:
                                    return TextManipulation.ToUpper(val);
                                case CaseTypes.LCase:
                                    return TextManipulation.ToLower(val);
                                case CaseTypes.Proper:
                                    return TextManipulation.ToProper(val);
                            }
                        }
                        // We return in this method
                        break;
                    }
                case Manipulations.None:
                    // Doesn't have to do anything to the data
                    return val;

                case Manipulations.CSharpCode:
                    {

                        object o1 = this.GetObject();
                        if (o1 != null)
                        {
                            CustomScriptMapping script = (CustomScriptMapping)o1;
                            // The script must match on both Name and UniqueID. If no script
                            // matches, or the script is disabled or did not load, the text is
                            // still returned unchanged.
                            if (ScriptedTranslations != null && ScriptedTranslations.Count > 0 && ScriptedTranslations.Count(k => k.Name == script.Name && k.UniqueID == script.UniqueID) > 0)
                            {
                                CustomTranslation ct = ScriptedTranslations.First(k => k.Name == script.Name && k.UniqueID == script.UniqueID);
                                // This is called on every Apply for this item, and is given an
                                // empty type array.
                                ct.LoadCompileModificationScript(new Type[0]);
                                if (ct.ModificationScriptEnabled && ct.ModificationScriptLoaded)
                                {

                                    val = ct.ScriptedModificationObject.Manipulate(val);

                                }
                            }
                            return val;
                        }
                        break;
                    }
                default:
                    {
                        // We shouldn't ever get here, but it's required.
                        throw new NotSupportedException("Unsupported manipulation type: " + this.ManipulationType.ToString());
                    }
            }
            return val;
        }
    }

    /// <summary>
    /// Object used to store data for the "add number" type
    /// </summary>
    [Serializable]
    public class AutoIncrementItem
    {
        /// <summary>
        /// Text that the TextAppendingType setting uses to replace the value or to attach before or
        /// after it.
        /// </summary>
        public string AppendedText { get; set; }

        /// <summary>
        /// The text type, either Replace Text, Append to the beginning of the text,
        /// or Append to the end of the text.
        /// </summary>
        public TextAppendingType TextAppendingType { get; set; }

        /// <summary>
        /// If the name is not empty, this will be used to re-set the value back
        /// to it's base or starting value.  (Such as after more than one row iexport,
        /// we reset it).
        /// If the name is empty, when the program starts, the value will be the default
        /// starting index 
        /// </summary>
        public string UniqueID { get; set; }

        /// <summary>
        /// if false, will not re-set back to it's base, start, or current value.
        /// It will keep everything in the translation, just not re-load the data.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// The value to start from
        /// </summary>
        public int StartingIndex { get; set; }

        /// <summary>
        /// Allows for the addition of the leading Zeros for the value.
        /// If yes, this will use all spaces in the value starting at the end of the processed data,
        /// If any additional space would cause it to be overflown, it will TRIM the left of the string
        /// and have the number as the only data to show.
        /// 
        /// No, will skip with spaces, essentially not fill the data if existing, and will Trim the Data
        /// before considering the start.
        /// 
        /// If YEs, all fields width remains the same and will re-set.
        /// if No, will trim and skip, the Field width may alter to contain the data.
        /// </summary>
        public bool AppendLeadingZeros { get; set; }


        public AutoIncrementItem()
        {
            // Defaults: counting starts at 1, the item is disabled, leading zeros are on, no
            // appended text and a None appending type.
            StartingIndex = 1;
            AppendedText = "";
            UniqueID = "";
            Enabled = false;
            AppendLeadingZeros = true;
            this.TextAppendingType = TextAppendingType.None;
        }
    }

    [Serializable]
    public class AddText
    {
        /// <summary>
        /// Index is read by the InsertAtIndex mode and Length by the two AppendToAchiveLength
        /// modes. ValToString shows SearchText only for the text-marker modes.
        /// </summary>
        public int Index { get; set; }
        public int Length { get; set; }
        public InsertTextType InsertType { get; set; }
        public string Text { get; set; }
        public string SearchText { get; set; }
        public AddText()
        {
            Index = 0;
            Length = 0;
            // New settings append Text at the end. With Text empty, the default adds nothing.
            InsertType = InsertTextType.InsertAtEnd;
            Text = "";
            SearchText = "";
        }
    }

    /// <summary>
    /// Adjust the case of the text
    /// </summary>
    [Serializable]
    public class CaseAdjustment
    {
        public string ID { get; set; }
        public CaseTypes CaseType { get; set; }
        public CaseAdjustment()
        {
            // Each case setting gets its own GUID, and a new one defaults to upper case.
            ID = Guid.NewGuid().ToString();
            CaseType = CaseTypes.UCase;
        }
    }

    /// <summary>
    /// Remove data or replace the data in Regular Expression
    /// </summary>
    [Serializable]
    public class CleanString
    {
        public string ID { get; set; }

        public CleanType CleaningType { get; set; }


        /// <summary>
        /// RegEx and ReplacementValue are shown by ValToString only in the RegularExpressions mode.
        /// TextToRemove is shown only in the RemoveText mode.
        /// </summary>
        public string RegEx { get; set; }
        public string ReplacementValue { get; set; }

        public List<string> TextToRemove { get; set; }
        public CleanString()
        {
            ID = "";
            // Defaults to AlphaNumericOnly with empty pattern, replacement and removal list, so
            // the list is never null for a new object.
            CleaningType = CleanType.AlphaNumericOnly;
            RegEx = "";
            ReplacementValue = "";
            TextToRemove = new List<string>();
        }
    }

    /// <summary>
    /// Settings for converting the datae to a certain date format format
    /// </summary>
    [Serializable]
    public class DateTranslationMapping
    {
        /// <summary>
        /// The explicit format of the data.
        /// Leave blank and it will try to auto-figure it out for you
        /// </summary>
        public string InputFormat { get; set; }

        /// <summary>
        /// Output pattern passed to TextManipulation.FormatDate, with the default MM/dd/yyyy set
        /// below.
        /// </summary>
        public string OutputFormat { get; set; }

        public DateTranslationMapping()
        {
            InputFormat = "";
            OutputFormat = "MM/dd/yyyy";
        }
    }

    /// <summary>
    /// Used to serialize an object and store it for it being a NULL or EMPTY string value
    /// </summary>
    [Serializable]
    public class DefaultEmptyString
    {
        private string _ReplacementValue;

        public string ReplacementValue
        {
            // Null is turned into an empty string on read. A null set directly, or one restored by
            // deserialization, still gives "" to Apply and ValToString.
            get { if (_ReplacementValue == null) _ReplacementValue = ""; return _ReplacementValue; }
            set { _ReplacementValue = value; }
        }

        public DefaultEmptyString()
        {
            ReplacementValue = "";
        }
    }


    #region Descriptive Enum Converter

    /// <summary>
    /// This gets the Description attribute from any given Enum
    /// This replaces the toString() method
    /// </summary>
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts the enum value to a description and returns the result
        /// </summary>
        /// <param name="value">Enum Value</param>
        /// <param name="targetType">Not used</param>
        /// <param name="parameter">NoDropDOwn</param>
        /// <param name="culture">Not Used</param>
        /// <returns>Description Value</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value, or a value with no matching field, returns an empty string.
            if (value != null)
            {
                // Get the description value from the Enum
                FieldInfo fi = value.GetType().GetField(value.ToString());

                if (fi != null)
                {
                    // An enum field with no attributes shows its plain name. Fields with
                    // attributes show only their DescriptionAttribute text, or an empty string if
                    // there is none.
                    object[] attributes = fi.GetCustomAttributes(false);
                    if (attributes.Length == 0)
                        return value.ToString();

                    Type descriptionAttributeType = typeof(DescriptionAttribute);

                    if (parameter != null && parameter.ToString().ToUpper() == "NODROPDOWN")
                    {
                        foreach (Object attr in attributes)
                        {
                            if (attr.GetType() == descriptionAttributeType)
                            {
                                if (parameter != null && parameter.ToString().ToUpper() == "ENUMALSO")
                                {
                                    return value.ToString() + " - " + ((DescriptionAttribute)attr).Description;
                                }
                                else
                                {
                                    return ((DescriptionAttribute)attr).Description;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (Object attr in attributes)
                        {
                            if (attr.GetType() == descriptionAttributeType)
                            {
                                // When the parameter is ENUMALSO, in any casing, the name and
                                // description are joined. Example: a member named Split with
                                // description "Split Text" shows as "Split - Split Text".
                                if (parameter != null && parameter.ToString().ToUpper() == "ENUMALSO")
                                {
                                    return value.ToString() + " - " + ((DescriptionAttribute)attr).Description;
                                }
                                else
                                {
                                    return ((DescriptionAttribute)attr).Description;
                                }
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Not Supported
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Binding back from the display text is refused, so this converter suits one-way
            // bindings only.
            throw new Exception("Can not convert back");
        }

        #endregion
    }

    #endregion
}
