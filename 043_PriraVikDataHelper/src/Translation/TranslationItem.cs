/*
 * Holds one text-manipulation step: a Manipulations kind plus its settings object, stored as
 * BinaryFormatter bytes in TranslationData. SetObject serializes the settings and clears the
 * cache. GetObject deserializes lazily through StoredTypesBinder and caches the result.
 * TranslationName, ValToString and Apply all read the settings through GetObject and cast them to
 * the type that matches ManipulationType. Apply turns the input's ToString text into output in one
 * of three ways: through TextManipulation helpers, by handing off to a matching SavedTranslation,
 * or by running a compiled CustomTranslation script.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// BinaryFormatter writes every instance field of the item, including the compiler-made backing
    /// fields of the private cache properties objectLoaded and loadedObject.
    /// </summary>
    [Serializable]
    public class TranslationItem
    {
        /// <summary>
        /// A new item is a no-op step (None) with no settings and a fresh GUID string as its ID.
        /// </summary>
        public TranslationItem()
        {
            ManipulationType = Manipulations.None;
            TranslationData = null;
           TranslationID = Guid.NewGuid().ToString();
        }


        /// <summary>
        /// Serialized settings object. Null or an empty array both mean "no settings";
        /// SetObject(null) stores an empty array rather than null.
        /// </summary>
        public byte[] TranslationData { get; set; }


        public string TranslationID { get; set; }
        /// <summary>
        /// Decides which settings type the GetObject result is cast to. If it does not match the
        /// stored bytes, the cast throws InvalidCastException; TranslationName catches that, while
        /// ValToString and Apply let it through.
        /// </summary>
        public Manipulations ManipulationType { get; set; }

        

        /// <summary>
        /// Display label. SavedTranslation and CSharpCode take the name from their settings object.
        /// Other kinds use the enum member's DescriptionAttribute, or the plain member name when
        /// the member has no attributes at all. Any exception, such as a failed cast or
        /// deserialization, ends in "Unknown Translation".
        /// </summary>
        public string TranslationName
        {
            get
            {
                try
                {
                    if (ManipulationType == Manipulations.SavedTranslation)
                    {
                        var obj = GetObject();

                        if (obj == null) { return "Saved Translation: Error settings can't load!"; }

                        var setting = (SavedTranslationSetting)obj;

                        return "Saved Translation: " + setting.TranslationName;

                    }
                    else if (ManipulationType == Manipulations.CSharpCode)
                    {
                        var obj2 = GetObject();

                        // CSharpCode with no settings has no return in this branch, so it falls
                        // through to "Unknown Translation".
                        if (obj2 != null)
                        {
                            var setting = (CustomScriptMapping)obj2;
                            return "C# Script: " + setting.Name;
                        }
                    }
                    else
                    {
                        // Looks up the enum field by its name; for example, Manipulations.AddText
                        // gives the field "AddText". A value not defined in the enum prints as a
                        // number, so GetField returns null and the label becomes "Unknown
                        // Translation".
                        var @field = ManipulationType.GetType().GetField(ManipulationType.ToString());
                        if (@field != null)
                        {
                            var customAttributes = @field.GetCustomAttributes(false);

                            // If the member has attributes but none is a DescriptionAttribute, the
                            // loop ends without returning and the result is "Unknown Translation",
                            // not the enum name. The enum name is returned only when there are no
                            // attributes.
                            if (customAttributes.Length > 0)
                            {
                                var desiredType = typeof(DescriptionAttribute);
                                foreach (var item in customAttributes)
                                {
                                    // Exact type equality, so an attribute derived from
                                    // DescriptionAttribute is not matched.
                                    if (item.GetType() == desiredType)
                                    {
                                        return ((DescriptionAttribute)item).Description;
                                    }
                                }
                            }
                            else
                            {
                                return ManipulationType.ToString();
                            }
                        }
                    }
                }catch (Exception) { }
                return "Unknown Translation";
            }
        }
        /// <summary>
        /// True for the kinds whose Apply and ValToString read a settings object. None, and any
        /// kind not listed here, gives false.
        /// </summary>
        public bool RequiresMoreData
        {
            get
            {
                switch (ManipulationType)
                {
                    case Manipulations.AddText:
                    case Manipulations.KeepText:
                    case Manipulations.ImpliedDecimal:
                    case Manipulations.AdjustCase:
                    case Manipulations.CleanText:
                    case Manipulations.TextConversion:
                    case Manipulations.Contains:
                    case Manipulations.Split:
                    case Manipulations.DateFormat:
                    case Manipulations.CSharpCode:
                    case Manipulations.DefaultNullOrEmptyString:
                    case Manipulations.NumericGreaterThanLassThen:
                    case Manipulations.SavedTranslation:
                    case Manipulations.TrimItem:
                        return true;
                    default:
                        return false;
                }
            }
        }


        /// <summary>
        /// Clears the cache first so the next GetObject reads the new bytes instead of returning
        /// the previous object. To be readable again, the type of o and every type its stream names
        /// through the binder must appear in StoredTypesBinder's list; otherwise GetObject throws.
        /// </summary>
        public void SetObject(object o)
        {
            objectLoaded = false;
            loadedObject = null;

            // Null is stored as an empty array, which GetObject treats as "no settings" and
            // returns null.
            if (o == null)
            {
                this.TranslationData = new byte[] { };
                return;
            }

            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                // If o is not serializable, Serialize throws before TranslationData is assigned.
                // The old bytes stay, and since the cache is already cleared, the next GetObject
                // re-reads those old bytes.
                bf.Serialize(ms, o);
                this.TranslationData = ms.ToArray();
                bf = null;
            }
        }

        /// <summary>
        /// Set to true only after a successful deserialization. It stays false for empty data, so
        /// GetObject checks the data again on every call in that case.
        /// </summary>
        private bool objectLoaded { get; set; }
        private object loadedObject { get; set; }
        /// <summary>
        /// Assigning TranslationData directly does not touch the cache, so call this afterwards or
        /// GetObject keeps returning the object decoded from the earlier bytes.
        /// </summary>
        public void ResetLoaded()
        {            
            loadedObject = null;
            objectLoaded = false;
        }
        /// <summary>
        /// Decodes TranslationData once and returns the same object on later calls until SetObject
        /// or ResetLoaded. Callers cast the result, so changes made to it persist in the cache but
        /// not in TranslationData. If the binder rejects a type, the exception propagates and
        /// objectLoaded stays false.
        /// </summary>
        public object GetObject()
        {
            if (!objectLoaded)
            {
                if (TranslationData == null || TranslationData.Length == 0)
                {
                    loadedObject = null;

                }
                else
                {
                    using (MemoryStream ms = new MemoryStream(this.TranslationData))
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        // The binder must be set before Deserialize so that every type name the
                        // stream reports is resolved through BindToType.
                        bf.Binder = new StoredTypesBinder();
                        loadedObject = bf.Deserialize(ms);
                        objectLoaded = true;
                    }
                }
            }

            return loadedObject;
        }

        /// <summary>
        /// Reads only the settings types that SetObject is given, whichever version of their
        /// assembly wrote them.
        /// </summary>
        private sealed class StoredTypesBinder : SerializationBinder
        {
            /// <summary>
            /// Settings classes together with the collections, arrays and enums they contain. Any
            /// type name the stream hands to the binder must match one of these entries, so a new
            /// settings class needs its field types added here as well.
            /// </summary>
            private static readonly Type[] storedTypes = new Type[]
            {
                typeof(AddText), typeof(KeepText), typeof(ImpliedDecimalSettings), typeof(CaseAdjustment), typeof(CleanString),
                typeof(TextCompare), typeof(SplitSettings), typeof(DateTranslationMapping), typeof(CustomScriptMapping),
                typeof(DefaultEmptyString), typeof(NumericGreaterLessThan), typeof(SavedTranslationSetting), typeof(Trim),
                typeof(List<ConversionItem>), typeof(ConversionItem), typeof(ConversionItem[]), typeof(List<string>),
                typeof(InsertTextType), typeof(KeepTextType), typeof(CaseTypes), typeof(CleanType), typeof(TextContainmentType), typeof(TrimType)
            };

            /// <summary>
            /// assemblyName is ignored and only full type names are compared, after both sides have
            /// their version, culture and key parts removed. A type with the same full name from
            /// another assembly therefore binds to the local type.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                string name = WithoutVersions(typeName);
                foreach (Type type in storedTypes)
                {
                    // Example: a stream name such as
                    // "System.Collections.Generic.List`1[[Ns.ConversionItem, Asm, Version=…,
                    // Culture=…, PublicKeyToken=…]]" becomes "…List`1[[Ns.ConversionItem, Asm]]".
                    // This matches List<ConversionItem> as long as the inner assembly name is the
                    // same.
                    if (WithoutVersions(type.FullName) == name)
                    {
                        return type;
                    }
                }
                // This exception leaves GetObject uncaught; TranslationName swallows it, while
                // ValToString and Apply pass it on to their callers.
                throw new SerializationException("Translation settings hold a type that is no translation setting: " + typeName);
            }

            private static string WithoutVersions(string typeName)
            {
                // Each value stops at a comma or ']', so every nested generic argument is stripped
                // separately. A run is removed only when Version, Culture and PublicKeyToken
                // appear together in that order.
                return Regex.Replace(typeName, @", Version=[^,\]]*, Culture=[^,\]]*, PublicKeyToken=[^,\]]*", "");
            }
        }


        /// <summary>
        /// Builds a call-like summary of the step for display. Both branches give the same object,
        /// since GetObject returns the cache when it is loaded. NumericGreaterThanLassThen,
        /// TextConversion and CSharpCode print fixed text, yet the settings are still deserialized
        /// here first.
        /// </summary>
        public string ValToString
        {
            get
            {
                object o = null;
                if (objectLoaded)
                {
                    o = loadedObject;
                }
                else
                {
                    o = GetObject();
                }
                switch (ManipulationType)
                {
                    case Manipulations.DefaultNullOrEmptyString:
                        // Missing settings give a bare or error form for each kind instead of
                        // throwing; only a wrong settings type throws, at the cast.
                        if (o == null) { return "ReplaceEmptyNullValues()"; }

                        var emptyTransObjectDefaults = (DefaultEmptyString)o;

                        return "ReplaceEmptyNullValues(`" + emptyTransObjectDefaults.ReplacementValue + "`)";

                    case Manipulations.AdjustCase:

                        if (o == null) { return "UnknownCase()"; }

                        var emptyTransObjectCase = (CaseAdjustment)o;


                        switch (emptyTransObjectCase.CaseType)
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

                        if (o == null) { return "UnknownTrim()"; }

                        var trimObject = (Trim)o;

                        switch (trimObject.TrimingType)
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

                        if (o == null) { return "ReplaceEmptyNullValues()"; }

                        var emptyTransObject2 = (ImpliedDecimalSettings)o;

                        // Example: Length 8 and DecimalLength 2 give "FormatImplied( 8.2)".
                        return "FormatImplied( " + emptyTransObject2.Length + "." + emptyTransObject2.DecimalLength + ")"; ;

                    case Manipulations.Split:
                        if (o == null) { return "Split()"; }

                        var splitObject = (SplitSettings)o;

                        // Example: SplitValue "," and Index 1 give "Split(`,`, Index=1)".
                        return "Split(`" + splitObject.SplitValue + "`, Index=" + splitObject.Index + ")";


                    case Manipulations.TextConversion:
                        return "TextReplace()";

                    case Manipulations.DateFormat:
                        if (o == null)
                            return "DateCast()";

                        var dateObject = (DateTranslationMapping)o;

                        return "DateCast( `" + dateObject.InputFormat + "`,`" + dateObject.OutputFormat + "`)";


                    case Manipulations.CSharpCode:
                        return "CSharp.Modify()";

                    case Manipulations.Contains:

                        if (o == null) { return "Contains()"; }

                        var trans = (TextCompare)o;
                        // A containment type other than EndsWith, In or StartsWith shows the error
                        // text instead of throwing.
                        switch (trans.ContainmentType)
                        {
                            case TextContainmentType.EndsWith:
                                return "EndsWith(`" + trans.SearchText + "`,`" + trans.ReplacementText + "`)";
                            case TextContainmentType.In:
                                return "Contains(`" + trans.SearchText + "`,`" + trans.ReplacementText + "`)";
                            case TextContainmentType.StartsWith:
                                return "StartsWith(`" + trans.SearchText + "`,`" + trans.ReplacementText + "`)";
                            default:
                                return "Contains (!!! Error)";
                        }

                    case Manipulations.SavedTranslation:

                        if (o == null) { return "Saved:  Settings are missing!"; }

                        var trans2 = (SavedTranslationSetting)o;

                        return "Saved:" + trans2.TranslationName + "()";
                    case Manipulations.AddText:
                        if (o == null) { return "Append Text (ERROR!!)"; }
                        var addText = (AddText)o;

                        switch (addText.InsertType)
                        {
                            case InsertTextType.AppendToAchiveLengthBack:
                                return "AppendText(`" + addText.Text + "`, `Front`, " + addText.Length.ToString() + ")";
                            case InsertTextType.AppendToAchiveLengthFront:
                                return "AppendText(`" + addText.Text + "`, `End`, " + addText.Length.ToString() + ")";
                            case InsertTextType.InsertAtEnd:
                                return "AppendTextEnd(`" + addText.Text + "`)";
                            case InsertTextType.InsertAtFront:
                                return "AppendTextFront(`" + addText.Text + "`)";
                            case InsertTextType.InsertAtIndex:
                                return "InsertTextIndex(" + addText.Index.ToString() + ",`" + addText.Text + "`)";
                            case InsertTextType.InsertAtTextBack:
                                return "InsertAfterTextMarker(`" + addText.SearchText + "`,`" + addText.Text + "`)";
                            case InsertTextType.InsertAtTextFront:
                                return "InsertBeforeTextMarker(`" + addText.SearchText + "`,`" + addText.Text + "`)";
                            default:
                                return "UnknownInsertText()";
                        }
                    case Manipulations.KeepText:
                        {
                            if (o == null) { return "Keep Text (ERROR!!)"; }
                            var keepText = (KeepText)o;

                            switch (keepText.KeepType)
                            {
                                case KeepTextType.AfterChar:
                                    return "KeepAfterString(`" + keepText.Text + "`)";
                                case KeepTextType.AfterIndex:
                                    return "KeepAfterIndex(" + keepText.Index.ToString() + ")";
                                case KeepTextType.BeforeChar:
                                    return "KeepBeforeString(`" + keepText.Text + "`)";
                                case KeepTextType.BeforeIndex:
                                    return "KeepBeforeIndex(" + keepText.Index + ")";
                                case KeepTextType.KeepBetweenIndexes:
                                    return "KeepBetweenIndexAndLength(" + keepText.Index + ", " + keepText.Length + ")";
                                case KeepTextType.KeepBetweenText:
                                    return "KeepBetweenText(`" + keepText.Text + "`,`" + keepText.Text2 + "`)";
                                case KeepTextType.KeepFirst:
                                    return "KeepFirstChars(" + keepText.Length + ")";
                                case KeepTextType.KeepLast:
                                    return "KeepLastChars (" + keepText.Length + ")";
                                default:
                                    return "UnknownKeep( ERROR !!!)";
                            }
                        }

                    case Manipulations.CleanText:

                        if (o != null)
                        {
                            var trans3 = (CleanString)o;

                            // Regular-expression cleaning shows the pattern and its replacement;
                            // RemoveText lists each removed string.
                            if (trans3.CleaningType == CleanType.RegularExpressions)
                                return "RegEx (`" + trans3.RegEx + "`,`" + trans3.ReplacementValue + "`)";

                            else if (trans3.CleaningType == CleanType.RemoveText)
                            {
                                string remvStr = "RemoveText(";
                                // Example: TextToRemove holding "a" and "b" builds
                                // "RemoveText(`a`,`b`," and then swaps the trailing comma for ")",
                                // giving "RemoveText(`a`,`b`)".
                                foreach (var item in trans3.TextToRemove)
                                {
                                    remvStr = remvStr + "`" + item + "`,";
                                }
                                if (remvStr.EndsWith(","))
                                {
                                    remvStr = remvStr.Substring(0, remvStr.Length - 1) + ")";
                                }
                                return remvStr;
                            }
                            else
                                return trans3.CleaningType.ToString() + "()";
                        }

                        return "CleanText()";
                    default:
                        return "Unknown()";
                }
            }
        }


        /// <summary>
        /// Applies this step to o's text. When the settings are missing or no inner case matches,
        /// control reaches the final return and the text comes back unchanged. The two lists are
        /// lookup tables, passed on so a saved translation can resolve the same scripts and saved
        /// translations.
        /// </summary>
        public string Apply(object o, List<CustomTranslation> ScriptedTranslations, List<SavedTranslation> SavedTranslations)
        {
            // A null input gives "" for every kind except DefaultNullOrEmptyString with settings,
            // which returns its replacement value.
            if (o == null)
            {
                if (ManipulationType == Manipulations.DefaultNullOrEmptyString)
                {
                    var emptyTrans = GetObject();

                    if (emptyTrans != null)
                    {
                        var emptyTransObject = (DefaultEmptyString)emptyTrans;
                        return emptyTransObject.ReplacementValue;
                    }
                }
                return "";
            }

            // The null checks on tmp below only take effect if o's ToString returns null.
            string tmp = o.ToString();



            switch (ManipulationType)
            {
                case Manipulations.SavedTranslation:
                    {
                        // Without any saved translations the text passes through unchanged. A
                        // match is found by GUID, and the original object o, not tmp, is handed to
                        // it together with both lists.
                        if (SavedTranslations == null || SavedTranslations.Count == 0) { return tmp; }
                        var obj = GetObject();
                        if (obj != null)
                        {
                            SavedTranslationSetting setting = (SavedTranslationSetting)obj;
                            if (SavedTranslations.Count(k => k.TranslationGUID == setting.TranslationGUID) > 0)
                            {
                                var trans = SavedTranslations.FirstOrDefault(k => k.TranslationGUID == setting.TranslationGUID);

                                return trans.Apply( o,ScriptedTranslations,SavedTranslations);
                            }
                        }
                    }
                    break;
                case Manipulations.AddText:
                    {
                        if (tmp == null) { return tmp; }
                        var textObject = GetObject();
                        if (textObject != null)
                        {
                            var text = (AddText)textObject;


                            return TextManipulation.AppendText(tmp, text);
                        }
                    }
                    break;
                case Manipulations.KeepText:
                    {
                        if (tmp == null) { return tmp; }
                        var textObject = GetObject();
                        if (textObject != null)
                        {
                            var text = (KeepText)textObject;


                            return TextManipulation.KeepText(tmp, text);
                        }
                    }
                    break;
                case Manipulations.Contains:
                    {
                        // Empty or whitespace input is returned as is. Both sides are trimmed and
                        // lower-cased, and a match replaces the whole value. Example: " Hello
                        // World " with EndsWith "WORLD" compares "hello world" to "world" and
                        // returns ReplacementText; no match leaves tmp unchanged.
                        if (tmp == null || tmp.Trim() == "") { return tmp; }
                        var transObj = GetObject();
                        if (transObj != null)
                        {
                            var trans = (TextCompare)transObj;
                            var test = tmp.ToLower().Trim();
                            var compareTest = trans.SearchText.Trim().ToLower();
                            switch (trans.ContainmentType)
                            {
                                case TextContainmentType.EndsWith:
                                    if (test.EndsWith(compareTest))
                                    {
                                        return trans.ReplacementText;
                                    }
                                    break;
                                case TextContainmentType.In:
                                    if (test.Contains(compareTest))
                                    {
                                        return trans.ReplacementText;
                                    }
                                    break;
                                case TextContainmentType.StartsWith:
                                    if (test.StartsWith(compareTest))
                                    {
                                        return trans.ReplacementText;
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                case Manipulations.DateFormat:
                    {
                        // There is no empty-text check here; every value, even "", is handed to
                        // FormatDate.
                        var emptyTrans = GetObject();

                        if (emptyTrans != null)
                        {
                            var dateTransObject = (DateTranslationMapping)emptyTrans;
                            return TextManipulation.FormatDate(tmp, dateTransObject.InputFormat, dateTransObject.OutputFormat);
                        }
                    }
                    break;
                case Manipulations.DefaultNullOrEmptyString:
                    // Whitespace-only counts as empty. Any other value is returned exactly as
                    // given, untrimmed.
                    if (tmp == null || tmp.Trim() == "")
                    {
                        var emptyTrans = GetObject();

                        if (emptyTrans != null)
                        {
                            var emptyTransObject = (DefaultEmptyString)emptyTrans;
                            return emptyTransObject.ReplacementValue;
                        }
                    }
                    return (tmp);

                case Manipulations.ImpliedDecimal:
                    {


                        if (tmp == null || tmp.Trim() == "") { return tmp; }



                        long val = 0;

                        // Only text that long.TryParse accepts is formatted. For example, "12345"
                        // is formatted, while "12.34" or "abc" passes through unchanged. tmp
                        // itself is passed on, so surrounding whitespace or a sign that TryParse
                        // allowed is still in it.
                        if (long.TryParse(tmp, out val))
                        {
                            var implied = GetObject();
                            if (implied != null)
                            {
                                var ImpliedItem = (ImpliedDecimalSettings)implied;


                                return TextManipulation.FormatImpliedDecimal(tmp, ImpliedItem.Length, ImpliedItem.DecimalLength);
                            }

                        }
                    }
                    break;
                case Manipulations.NumericGreaterThanLassThen:
                    {
                        var implied = GetObject();
                        if (implied != null)
                        {
                            var ImpliedItem = (NumericGreaterLessThan)implied;

                            return TextManipulation.CheckNumber(tmp, ImpliedItem);
                        }
                    }
                    break;
                case Manipulations.CleanText:
                    {
                        var implied = GetObject();
                        if (implied != null)
                        {
                            var ImpliedItem = (CleanString)implied;

                            return TextManipulation.Clean(tmp, ImpliedItem);
                        }
                    }
                    break;
                case Manipulations.TrimItem:
                    {
                        var trimType = GetObject();
                        // Missing settings return the text, or "" for a null text.
                        // PreventInitialTrim leaves the value as is in this method, and an
                        // undefined TrimType breaks out and returns tmp.
                        if (tmp == null || trimType == null) { return tmp ?? ""; }
                        var implied = (Trim)trimType;

                        switch (implied.TrimingType)
                        {
                            case TrimType.PreventInitialTrim:
                                return tmp;
                            case TrimType.All:
                                return tmp.Trim();
                            case TrimType.Right:
                                return tmp.TrimEnd();
                            case TrimType.Left:
                                return tmp.TrimStart();
                        }
                    }
                    break;
                case Manipulations.Split:
                    {
                        var implied = GetObject();

                        if (implied != null)
                        {
                            var Splitter = (SplitSettings)implied;

                            // ReturnEverythingafterIndex is passed through to
                            // TextManipulation.Split.
                            return TextManipulation.Split(tmp, Splitter.SplitValue, Splitter.Index, Splitter.ReturnEverythingafterIndex);
                        }
                    }
                    break;
                case Manipulations.TextConversion:
                    {
                        var converions = GetObject();

                        if (converions != null)
                        {
                            // The stored settings must be a List<ConversionItem>; any other stored
                            // type fails this cast.
                            var conver = (List<ConversionItem>)converions;
                            return TextManipulation.ReplaceText(tmp, conver);
                        }
                    }
                    break;


                case Manipulations.AdjustCase:
                    {
                        var casing = GetObject();
                        if (casing != null)
                        {
                            var cases = (CaseAdjustment)casing;

                            // A case type other than UCase, LCase or Proper breaks out and the
                            // text is returned unchanged.
                            switch (cases.CaseType)
                            {
                                case CaseTypes.UCase:
                                    return TextManipulation.ToUpper(tmp);
                                case CaseTypes.LCase:
                                    return TextManipulation.ToLower(tmp);
                                case CaseTypes.Proper:
                                    return TextManipulation.ToProper(tmp);
                            }
                        }
                    }
                    break;
                // None passes the ToString text through untouched.
                case Manipulations.None:
                    return tmp;
                case Manipulations.CSharpCode:
                    {
                        var mod = GetObject();
                        if (mod != null)
                        {
                            var script = (CustomScriptMapping)mod;

                            // The script is matched on both Name and UniqueID.
                            // LoadCompileModificationScript is called every time this case finds a
                            // match, with an empty Type array. The text is changed only when the
                            // script is both enabled and loaded after that call.
                            if (ScriptedTranslations != null && ScriptedTranslations.Count > 0 && ScriptedTranslations.Count(k => k.Name == script.Name && k.UniqueID == script.UniqueID) > 0)
                            {
                                var search = ScriptedTranslations.First(k => k.Name == script.Name && k.UniqueID == script.UniqueID);
                                search.LoadCompileModificationScript(new Type[0]);

                                if (search.ModificationScriptEnabled && search.ModificationScriptLoaded)
                                {
                                    tmp = search.ScriptedModificationObject.Manipulate(tmp);
                                }
                            }
                        }
                        // This case always returns here, whether or not a script ran.
                        return tmp;
                    }
            }
           
            // Reached by every case that breaks: missing settings, no matching rule, or an
            // undefined sub-type. The value then comes back as o.ToString().
            return tmp;
        }
    }
}
