/*
 * Maps imported text values onto object graphs by reflection and lists which properties of a type
 * can be imported. Destination paths are property names joined by "->", such as
 * "->Order->Lines->Qty". SetFields and GetField split these paths and walk one segment per
 * recursive call. They step into the first element of a list, creating one when the list is empty,
 * and treat List<KeyValuePair<string,string>> properties as name/value bags. GetItemValue converts
 * the final text to the target property's type, and SetDefault resets a property when that
 * conversion fails. GetFields walks a type the other way, producing Field entries whose FieldPath
 * uses the same "->" form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace PriraVik.DataHelper.ImportTemplate
{
    /// <summary>
    /// Used to populate an object with *strings*
    /// </summary>
    public static class ObjectsToFields
    {
        /// <summary>
        /// Sets all of the provided values to the destination objects attributes
        /// </summary>
        /// <param name="o"></param>
        /// <param name="values"></param>
        /// <returns>A list of errors that were encountered while doing this, the list will be empty if successful</returns>
        public static string[] SetFields(ref object o, List<ImportValues> values)
        {
            Type mainType = o.GetType();
            var Errors = new List<string>();
            int PackageCount = 0;
            // Values are applied in list order, and a failure is only recorded, so later values
            // are still set; when two entries target the same plain property, the later one wins.
            foreach (var v in values)
            {
                if (v.Destination.StartsWith("->Packages"))
                    PackageCount += 1;
                var err = SetField(ref o, v);
                if (err.Length > 0)
                    Errors.Add(err);
            }
            return Errors.ToArray();
        }
        /// <summary>
        /// Returns the value at a "-&gt;" path, or null for a blank path. The leading "-&gt;" is
        /// stripped and empty segments are dropped, so "-&gt;A-&gt;B" and "A-&gt;-&gt;B" both read
        /// property B of property A.
        /// </summary>
        public static object GetField(string Path, object o)
        {
            if (Path == null || Path.Trim() == "")
            {
                return null;
            }
            if (Path.StartsWith("->"))
            {
                Path = Path.Substring(2);
            }
            string[] sPath = Path.Split(new string[] { "->" }, StringSplitOptions.RemoveEmptyEntries);
            List<string> DestinationPath = new List<string>();
            DestinationPath.AddRange(sPath);
            if (DestinationPath == null || DestinationPath.Count == 0)
            {
                return null;
            }
            return GetField(DestinationPath, o, Path);
        }
        /// <summary>
        /// Walks DestinationPath from the front, removing one property name per call, and returns
        /// the property's value once one name remains. A collection property is entered through its
        /// first element, and an empty generic list first gets a new element added, so a read can
        /// change the object. A List&lt;KeyValuePair&lt;string,string&gt;&gt; looks up the next
        /// name as a key, and other collection shapes give an empty string. Any failure is rethrown
        /// with the path in the message.
        /// </summary>
        private static object GetField(List<string> DestinationPath, object o, string Path)
        {
            object outval = null;
            try
            {
                if (Path.StartsWith("->"))
                {
                    Path = Path.Substring(2);
                }
                if ((DestinationPath == null) || (DestinationPath.Count == 0))
                {
                    throw new Exception("Unable to find the specified object because the path is null or empty.");
                }
                Type t = o.GetType();
                if (DestinationPath.Count == 1)
                {//we need to evaluate now
                    // GetProperty(name) matches public properties only and is case-sensitive, so a
                    // segment "qty" does not find Qty.
                    PropertyInfo pInfo = t.GetProperty(DestinationPath[0]);
                    if (pInfo == null)
                    {
                        throw new Exception("Error null property: " + Path);
                    }
                    outval = pInfo.GetValue(o, null);
                }
                else
                {
                    string item = DestinationPath[0];
                    DestinationPath.RemoveAt(0);
                    PropertyInfo pInfo = t.GetProperty(item);
                    ImportValues v = new ImportValues();
                    v.Destination = item;
                    if (pInfo == null)
                    {
                        throw new Exception("Error null property: " + v.Destination);
                    }
                    // The collection test is by type name: any property whose full type name
                    // contains "Collection", such as System.Collections.Generic.List`1, takes this
                    // branch.
                    if (pInfo.PropertyType.FullName.Contains("Collection"))
                    {
                        object item_v = pInfo.GetValue(o, null);
                        if (pInfo.PropertyType.FullName.Contains("KeyValuePair"))
                        {
                            //we need to add or modify this one
                            if (item_v is List<KeyValuePair<string, string>>)
                            {
                                // With one name left, that name is the key: the first pair whose
                                // key matches exactly is returned, and a missing key yields an
                                // empty string.
                                if (DestinationPath.Count == 1)
                                {
                                    string outtty = "";
                                    try
                                    {
                                        foreach (KeyValuePair<string, string> kvp in (List<KeyValuePair<string, string>>)item_v)
                                            if (kvp.Key == DestinationPath[0])
                                            {
                                                outval = kvp.Value;
                                                return outval;
                                            }
                                    }
                                    catch (Exception) { }
                                    outval = outtty;
                                }
                                else {
                                    outval = GetItemValue(v);
                                }
                            }
                            else
                            {
                                outval = "";
                            }
                        }
                        else if (item_v is System.Collections.IList)
                        {
                            //Create a new instance of generic type
                            var listObj = (System.Collections.IList)item_v;
                            if (listObj.Count == 0)
                            {
                                // The new element's type comes from the list's generic arguments;
                                // an empty list that is not generic yields an empty string
                                // instead.
                                Type[] genericTypes = listObj.GetType().GetGenericArguments();
                                if (genericTypes.Length == 0)
                                {
                                    outval = "";
                                    return outval;
                                }
                                // Activator.CreateInstance needs a public parameterless
                                // constructor on the element type.
                                object newitem = Activator.CreateInstance(genericTypes[0]);
                                listObj.Add(newitem);
                                outval = GetField(DestinationPath, newitem, Path);
                            }
                            else
                            {
                                // Only the first element is read; a path through a list never
                                // reaches later elements.
                                var item1 = listObj[0];
                                outval = GetField(DestinationPath, item1, Path);
                            }
                        }
                        else
                        {
                            outval = "";
                        }
                    }
                    else
                    {
                        if (pInfo == null)
                        {
                            throw new Exception(" unable to find object with specified path.");
                        }
                        object item_v = pInfo.GetValue(o, null);
                        if (pInfo == null)
                        {
                            throw new Exception(" unable to get requested object from field info");
                        }
                        else
                        {
                            // A plain property is read and the walk continues on its value; a null
                            // value makes the next call fail on GetType, and that error is
                            // rethrown with the path.
                            outval = GetField(DestinationPath, item_v, Path);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error getting object: " + Path + ": " + ex.Message.ToString());
            }
            return outval;
        }
        /// <summary>
        /// Applies one ImportValues entry and reports the result as a message, empty on success,
        /// instead of throwing. The first call splits v.Destination on "-&gt;", and each recursive
        /// call removes the front segment from the shared list. At the last segment, the property's
        /// own type overrides v.DestinationType, so GetItemValue converts the text to that type
        /// before SetValue. A conversion failure calls SetDefault and is returned as an "Error
        /// setting" message by the outer catch.
        /// </summary>
        private static string SetField(ref object o, ImportValues v, List<string> DestinationPath = null)
        {
            if (o == null)
                return "the object is null";
            Type mainType;
            PropertyInfo pInfo;
            object itemval;

            string msg;
            try
            {
                if (DestinationPath == null)
                {
                    DestinationPath = new List<string>();
                }
                if (DestinationPath.Count == 0)
                {
                    DestinationPath.AddRange(v.Destination.Split(new string[] { "->" }, StringSplitOptions.RemoveEmptyEntries));
                }
                mainType = o.GetType();
                if (DestinationPath.Count == 1)
                {//we need to evaluate now
                    #region "Convert string to proper value"
                    // Null text is converted as an empty string.
                    if (v.Value == null) { v.Value = ""; }
                    pInfo = mainType.GetProperty(DestinationPath[0]);
                    if (v.DestinationType != pInfo.PropertyType)
                        v.DestinationType = pInfo.PropertyType;
                    itemval = null;
                    try
                    {
                        itemval = GetItemValue(v);
                    }
                    catch (Exception ex)
                    {
                        SetDefault(v.Destination, ref o);
                        throw ex;
                    }
                    #endregion
                    if (pInfo == null)
                    {
                        msg = "Error setting (" + v.Destination + " with value `" + v.Value + "`) ";
                        return msg;
                    }
                    else
                    {
                        try
                        {
                            // A SetValue failure, such as a property without a setter, is returned
                            // as a message carrying the exception text.
                            pInfo.SetValue(o, itemval, null);
                            msg = "";
                            return msg;
                        }
                        catch (Exception ex)
                        {
                            msg = "Error setting (" + v.Destination + " with value `" + v.Value + "`) " + ex.Message.ToString();
                            return msg;
                        }
                    }
                }
                else {

                    string itemx = DestinationPath[0];
                    DestinationPath.RemoveAt(0);
                    PropertyInfo pInfo2 = mainType.GetProperty(itemx);
                    if (pInfo2 == null)
                    {
                        msg = "Error null property: " + v.Destination;
                        return msg;
                    }
                    // This uses the same name-based collection test as GetField. A set into a
                    // list element returns the message from the nested SetField, so its errors
                    // are reported to the caller.
                    if (pInfo2.PropertyType.FullName.Contains("Collection"))
                    {
                        object item_v = pInfo2.GetValue(o, null);
                        // The key/value list is never replaced: each set appends a pair keyed by
                        // the last segment, with the converted value as text. Setting
                        // "->Extra->Color" twice therefore leaves two Color pairs, and GetField
                        // reads back the first.
                        if (pInfo2.PropertyType.FullName.Contains("KeyValuePair"))
                        {
                            //we need to add or modify this one
                            if (item_v is List<KeyValuePair<string, string>>)
                            {
                                if (v.Value == null) { v.Value = ""; }
                                object _keyvalueval = GetItemValue(v);


                                List<KeyValuePair<string, string>> item_v_List = (List<KeyValuePair<string, string>>)item_v;

                                // If more than one name remains under a key/value list, nothing is
                                // written and the method still reports success.
                                if (DestinationPath.Count == 1)
                                {
                                    string _keyval = DestinationPath[0];
                                    string _v = "";
                                    object val121 = GetItemValue(v);
                                    if (val121 != null)
                                    {
                                        _v = val121.ToString();
                                    }
                                    KeyValuePair<string, string> newVal = new KeyValuePair<string, string>(_keyval, _v);
                                    item_v_List.Add(newVal);
                                }
                            }
                        }
                        else if (item_v is System.Collections.IList)
                        {
                            //Create a new instance of generic type
                            var listObj = (System.Collections.IList)item_v;
                            // A non-generic empty list has no type to create from, so the set is
                            // skipped and reported as success.
                            if (listObj.Count == 0)
                            {
                                Type[] genericTypes = listObj.GetType().GetGenericArguments();
                                if (genericTypes.Length == 0)
                                {
                                    return "";
                                }
                                object newitem = Activator.CreateInstance(genericTypes[0]);
                                listObj.Add(newitem);
                                // The element is added before it is filled, so it stays in the
                                // list even when the nested set fails.
                                return SetField(ref newitem, v, DestinationPath);
                            }
                            else
                            {
                                var item_1 = listObj[0];
                                // Every path through the list lands on the first element, so
                                // "->Lines->Qty" and "->Lines->Price" fill the same item instead
                                // of adding one item per value.
                                return SetField(ref item_1, v, DestinationPath);
                            }
                        }
                    }
                    else
                    {
                        #region "Update the properties"
                        if (pInfo2 == null)
                        {
                            msg = "Error setting (" + v.Destination + " with value `" + v.Value + "`) unable to find object with specified path.";
                            return msg;
                        }
                        object item_v = pInfo2.GetValue(o, null);
                        if (pInfo2 == null)
                        {
                            msg = "Error setting (" + v.Destination + " with value `" + v.Value + "`) unable to get requested object from field info";
                            return msg;

                        }
                        else
                        {
                            // The nested call works on the object returned by the getter; a null
                            // value ends in the "the object is null" message.
                            msg = SetField(ref item_v, v, DestinationPath);
                            return msg;
                        }
                        #endregion
                    }

                }

                // Reached only by collection branches that did not return earlier, such as
                // key/value lists, and all of them count as success.
                msg = "";
                return msg;

            }
            catch (Exception ex)
            {
                msg = "Error setting (" + v.Destination + " with value `" + v.Value + "`) " + ex.Message.ToString();
                return msg;
            }
        }
        /// <summary>
        /// Resets the property named by path on parent and never throws. An enum gets its member
        /// named NONE in any case, if it has one; DateTime gets new DateTime(1, 1, 1); Int32,
        /// Double and decimal get zero; string gets an empty string. The path must be a single
        /// property name, with or without a leading "-&gt;". A null parent, an empty path, an
        /// unknown name or any other type leaves parent unchanged.
        /// </summary>
        private static void SetDefault(string path, ref object parent)
        {
            try
            {
                if (parent == null)
                {
                    return;
                }
                if (string.IsNullOrEmpty(path))
                {
                    return;
                }
                if (path.StartsWith("->")) { path = path.Substring(2); }
                PropertyInfo _PropertyInfo = parent.GetType().GetProperty(path);
                if (_PropertyInfo == null)
                {
                    return;
                }
                if (_PropertyInfo.PropertyType.IsEnum)
                {
                    foreach (object _val in Enum.GetValues(_PropertyInfo.PropertyType))
                    {
                        if (_val.ToString().ToUpper() == "NONE")
                        {
                            _PropertyInfo.SetValue(parent, _val, null);
                        }
                    }
                }
                else if (_PropertyInfo.PropertyType == typeof(DateTime))
                {
                    _PropertyInfo.SetValue(parent, new DateTime(1, 1, 1), null);
                }
                else if (_PropertyInfo.PropertyType == typeof(Int32))
                {
                    Int32 _val = 0;
                    _PropertyInfo.SetValue(parent, _val, null);
                }
                else if (_PropertyInfo.PropertyType == typeof(Double))
                {
                    Double _val = 0.00;
                    _PropertyInfo.SetValue(parent, _val, null);
                }
                else if (_PropertyInfo.PropertyType == typeof(decimal))
                {
                    decimal _val = 0;
                    _PropertyInfo.SetValue(parent, _val, null);
                }
                else if (_PropertyInfo.PropertyType == typeof(string))
                {
                    string _val = "";
                    _PropertyInfo.SetValue(parent, _val, null);
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Converts v.Value to v.DestinationType and throws a wrapped exception naming the text
        /// when it cannot. Enums compare trimmed names case-insensitively, so " pending " matches a
        /// member Pending; with no match, the member named NONE is returned if there is one,
        /// otherwise null. Booleans, bool? included, are true only for TRUE, T, YES, Y or 1 in any
        /// case, and false for anything else, empty text included. DateTime fails on unparsable
        /// text. Other types use their TypeDescriptor converter, so "12" for an int gives 12.
        /// </summary>
        private static object GetItemValue(ImportValues v)
        {
            object outval = null;
            try
            {
                if (v.DestinationType.IsEnum)
                {
                    outval = null;
                    foreach (object _val in Enum.GetValues(v.DestinationType))
                    {
                        if (_val.ToString().ToUpper() == "NONE")
                        {
                            outval = _val;
                        }
                        if (v.Value.ToUpper().Trim() == _val.ToString().ToUpper().Trim())
                        {
                            return _val;
                        }
                    }
                    return outval;
                }
                else if (v.DestinationType == typeof(string))
                {
                    string val = v.Value ?? "";
                    return val;
                }
                else if (v.DestinationType == typeof(Boolean) || v.DestinationType == typeof(bool) || v.DestinationType == typeof(Boolean?))
                {
                    try
                    {
                        string val = v.Value ?? "";
                        val = val.ToUpper().Trim();
                        if (val == "TRUE" || val == "T" || val == "YES" || val == "Y" || val == "1")
                        {
                            return true;
                        }
                        return false;
                    }
                    catch (Exception)
                    {
                        //could not convert
                        return false;
                    }
                }
                else if (v.DestinationType == typeof(DateTime))
                {
                    DateTime val = new DateTime(1, 1, 1, 0, 0, 1);
                    // TryParse uses the current culture, so the accepted day and month order
                    // depends on the machine's settings.
                    bool _worked = DateTime.TryParse(v.Value ?? "", out val);
                    if (!_worked)
                    {
                        throw new Exception("Unable to convert `" + v.Value);
                    }
                    return val;
                }
                else
                {
                    // Covers numbers, Guid, nullable types and any other type with a
                    // TypeDescriptor converter; text the converter cannot read throws, and the
                    // catch below wraps that error.
                    TypeConverter tc = TypeDescriptor.GetConverter(v.DestinationType);
                    if (tc != null)
                    {
                        object oo = tc.ConvertFromString(v.Value);
                        return oo;
                    }
                }
            }
            catch (Exception ex)
            {
                string val = v.Value ?? "";
                throw new Exception("Error converting value `" + val + "`:  " + ex.Message);
            }
            return null;
        }


        /// <summary>
        /// Sets the specified value to the destination object attribute
        /// </summary>
        /// <param name="o"></param>
        /// <param name="ObjectPath"></param>
        /// <param name="value"></param>
        private static void SetField(ref object o, string ObjectPath, ImportValues value)
        {
            if (ObjectPath.StartsWith("->"))
            {
                ObjectPath = ObjectPath.Substring(2);
            }

        }
        /// <summary>
        /// This retrieves all the fields for a specific type
        /// </summary>
        /// <param name="t"></param>
        /// <param name="items"></param>
        /// <param name="DescriptionStart"></param>
        public static void GetFields(Type t, string item, ref List<Field> items, string DescriptionStart = "", bool displayItemName=true)
        {
            // Adds a Field to items for each importable property of t, recursing into classes and
            // collections. FieldPath is item plus "->" plus the property name, so recursing with
            // item "->Customer" gives "->Customer->City", the form SetFields and GetField walk.
            // Nested descriptions join the parent text with " ▷ ", as in "Customer ▷ City". A
            // DescriptionAttribute whose text is NOTIMPORTABLE drops the property, or its whole
            // subtree for collections and classes. An attribute whose ToString text contains
            // RequiredField in any case marks the field Required.
            string REQUIREDFIELD = "REQUIREDFIELD";
            if (t == null) { return; }

            string Spacing = " ▷ ";
            PropertyInfo[] _PropertyInfos = t.GetProperties();
            foreach (PropertyInfo info in _PropertyInfos)//loop through each property within object
            {
                string full_Name = info.PropertyType.FullName;
                bool isImportable = true;
                // Arrays and System.Collections types are collections. A key/value list becomes
                // one Field flagged KeyValuePairList, while other collections are expanded through
                // their element type with no Field for the collection itself.
                if (info.PropertyType.BaseType == typeof(Array) || full_Name.StartsWith("System.Collections"))
                {
                    //check if it's a keyvaluepair array
                    if (info.PropertyType.FullName.Contains("KeyValuePair"))
                    {
                        //include in the list of fields
                        Field f = new Field();
                        f.FieldPath = item + "->" + info.Name;
                        f.FieldType = info.PropertyType;
                        f.KeyValuePairList = true;
                        object[] attributes2113 = info.GetCustomAttributes(false);
                        f.Description = info.Name;
                        MethodInfo _Setter;
                        #region "Obtain custom attributes"
                        foreach (object o in attributes2113)
                        {
                            string oUp = "";
                            if (o != null) { oUp = o.ToString().ToUpper(); }

                            if (o is DescriptionAttribute)
                            {
                                if (((DescriptionAttribute)o).Description == "NOTIMPORTABLE")
                                {
                                    isImportable = false;
                                }
                                else
                                {
                                    f.Description = ((DescriptionAttribute)o).Description;
                                }
                            }
                            if (oUp.Contains(REQUIREDFIELD))
                            {
                                f.Required = true;
                            }
                        }
                        #endregion
                        if (DescriptionStart != null)
                        {
                            f.Description = DescriptionStart.Trim() + Spacing + f.Description;
                        }
                        f.Description = f.Description.Trim();
                        if (info.PropertyType.IsEnum) { f.EnumeratedValue = true; }
                        // A property is listed only if it has a public setter; GetSetMethod()
                        // returns null when the setter is missing or not public, so read-only
                        // properties never appear.
                        _Setter = info.GetSetMethod();
                        if (!(_Setter == null))
                        {
                            if (!_Setter.IsPrivate)
                            {
                                if (isImportable)
                                {
                                    items.Add(f);
                                }

                            }
                        }
                    }
                    else
                    {
                        string desc = "";
                        object[] attributes = info.GetCustomAttributes(false);
                        desc = info.Name;
                        #region "Final Attribute"
                        foreach (object o in attributes)
                        {
                            if (o is DescriptionAttribute)
                            {
                                if (((DescriptionAttribute)o).Description == "NOTIMPORTABLE")
                                {
                                    isImportable = false;
                                }
                                else
                                {
                                    desc = ((DescriptionAttribute)o).Description;
                                }
                            }
                        }
                        #endregion
                        if (isImportable)
                        {
                            string descr = DescriptionStart;
                            if (descr.Trim() == "")
                            {
                                descr = desc;
                            }
                            else
                            {
                               descr= DescriptionStart.Trim() + Spacing + desc;
                            }
                            #region "IList"

                            string obItem = item + "->" + info.Name;
                            Type _Item = null;
                            // For a generic type with one argument, such as List<T>, the element
                            // type is T. Otherwise it is the array element type, which is null for
                            // non-arrays such as Dictionary<K,V>, and the recursive call then
                            // returns at once.
                            Type[] generics = info.PropertyType.GetGenericArguments();
                            if (generics.Length == 1)
                                _Item = generics[0];
                            else
                                _Item = info.PropertyType.GetElementType();
                            // The nested call takes the joined description as its prefix and the
                            // collection's path as item. A Lines list whose items have Qty
                            // therefore yields "->Lines->Qty", which SetField resolves to the
                            // list's first element.
                            GetFields(_Item, obItem, ref items, descr);
                            #endregion
                        }
                    }
                }
                else if ((full_Name.StartsWith("System.") || info.PropertyType.IsEnum) && info.PropertyType.IsPublic == true)
                {
                    //included items with public setters and getters
                    Field f = new Field();
                    // Leaf fields are public types from the System namespace, such as string, int,
                    // DateTime or Nullable<T>, and public enums; enum fields are flagged
                    // EnumeratedValue. A struct from outside System matches no branch and is left
                    // out.
                    f.FieldPath = item + "->" + info.Name;
                    f.FieldType = info.PropertyType;
                    object[] attributes2113 = info.GetCustomAttributes(false);
                    f.Description = info.Name;
                    MethodInfo _Setter;
                    #region "Obtain custom attributes"
                    foreach (object o in attributes2113)
                    {
                        string oUp = "";
                        if (o != null) { oUp = o.ToString().ToUpper(); }
                        
                        if (o is DescriptionAttribute)
                        {
                            if (((DescriptionAttribute)o).Description == "NOTIMPORTABLE")
                            {
                                isImportable = false;
                            }
                            else {
                                f.Description = ((DescriptionAttribute)o).Description;
                            }
                        }
                        if (oUp.Contains(REQUIREDFIELD))
                        {
                            f.Required = true;
                        }
                    }
                    #endregion
                    if (DescriptionStart != null)
                    {
                        f.Description = DescriptionStart.Trim() + Spacing + f.Description;
                    }
                    f.Description = f.Description.Trim();
                    if (info.PropertyType.IsEnum) { f.EnumeratedValue = true; }
                    _Setter = info.GetSetMethod();
                    if (!(_Setter == null))
                    {
                        if (!_Setter.IsPrivate)
                        {
                            if(isImportable)
                            items.Add(f);
                        }
                    }
                }
                else if (info.PropertyType.IsClass)
                {
                    #region "Items that are classes"
                    // Any other class-typed property gets no Field of its own. Its properties are
                    // added with the property's name as the next path segment and its
                    // DescriptionAttribute text, or its name, as the next description part. A
                    // NOTIMPORTABLE description, in any case, skips the whole subtree.
                    bool includeDescription = true;
                    string description = "";
                    if (_PropertyInfos.Count((m) => m.PropertyType == info.PropertyType) > 0)
                    {
                        try
                        {
                            description = info.Name;
                            object[] parentAttributes = info.GetCustomAttributes(false);
                            foreach (object att in parentAttributes)
                            {
                                if (att is DescriptionAttribute)
                                {
                                    DescriptionAttribute catt = (DescriptionAttribute)att;
                                    if (catt.Description.ToUpper() == "NOTIMPORTABLE")
                                    { includeDescription = false; }
                                    else { description = catt.Description; }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            description = info.Name;
                        }
                    }
                    if (DescriptionStart != null)
                    {
                        if (DescriptionStart.Trim() != "")
                            description = DescriptionStart.Trim() + Spacing + description;
                    }
                    description = description.Trim();
                    if (includeDescription)
                    {
                        if (item.Trim().ToLower().Contains("packages"))
                        {
                            Spacing = Spacing ?? "";
                        }
                        string obItem = item + "->" + info.Name;
                        GetFields(info.PropertyType, obItem, ref items, description);
                    }
                    #endregion
                }
            }
        }





    }
}
