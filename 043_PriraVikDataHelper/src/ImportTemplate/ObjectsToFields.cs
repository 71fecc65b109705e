using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.ComponentModel;

namespace PriraVik.DataHelper.ImportTemplate
{
    /// <summary>
    /// One importable property as listed by GetFields. FieldPath uses the same "-&gt;" path form
    /// that SetFields and GetField accept.
    /// </summary>
    public class Field
    {
        public string FieldPath { get; set; }
        public string Description { get; set; }
        public Type FieldType { get; set; }

        public bool EnumeratedValue { get; set; }
        public bool KeyValuePairList { get; set; }

        public bool Required { get; set; }

        public Field()
        {
            FieldPath = "";
            Description = "";
            FieldType = typeof(string);

            EnumeratedValue = false;
            KeyValuePairList = false;

            Required = false;
        }
    }

    [Serializable]
    public class ImportedValue
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public ImportedValue()
        {
            Key = "";
            Value = "";
        }
    }

    /// <summary>
    /// Destination is a path of property names joined by "-&gt;", and a leading "-&gt;" is allowed.
    /// </summary>
    public class ImportValues
    {
        public string Value { get; set; }

        // this identifies if it's just a normal property (string, enum, etc) 
        // or contains objects (list, array, object);
        public string Destination { get; set; }
        /// <summary>
        /// GetItemValue converts Value to this type, not to the type of the property the path ends
        /// at. It must therefore match that property, or setting it fails.
        /// </summary>
        public Type DestinationType { get; set; }

        public ImportValues()
        {
            Value = "";
            Destination = "";
            DestinationType = typeof(string);
        }

    }


    [Serializable]
    public class ImportMapping 
    {
        public string UniqueMappingID { get; set; }

        public string DestinationPath { get; set; }
        public string DestinationDescription { get; set; }
        public string DestinationTypeString { get; set; }

        public PriraVik.DataHelper.Translation.TranslationMapping Source { get; set; }

        public ImportMapping()
        {
            DestinationPath = "";
            DestinationDescription = "";
            Source = new PriraVik.DataHelper.Translation.TranslationMapping();
            DestinationTypeString = typeof(String).ToString();
            UniqueMappingID = System.Guid.NewGuid().ToString() + "_" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss_fffff");

        }

    }

    public static class ObjectsToFields
    {

        /// <summary>
        /// Applies each value independently and collects one message per failed value; an empty
        /// array means every value was set. o must not be null, because GetType is called before
        /// any value is handled. Each value gets a fresh path list because SetField is called
        /// without one.
        /// </summary>
        public static string[] SetFields(ref object o, List<ImportValues> values)
        {
            // use reflection to populate all fields.

            Type newObjectType = o.GetType();
            List<string> errors = new List<string>();

            int packageCount = 0;

            foreach (ImportValues v in values)
            {

                // Count the packages 
                if (v.Destination.StartsWith("->Packages"))
                {
                    packageCount++;
                }

                // set this field
                string thisError = SetField(ref o, v);
                if (thisError.Length > 0)
                {
                    errors.Add(thisError);
                }


            }

            return errors.ToArray();
        }
 
        /// <summary>
        /// Reads the value at a path such as "-&gt;Order-&gt;Weight". A null or blank path returns
        /// null. A missing property, or a null object along the way, throws an exception whose
        /// message starts with "Error getting object".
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
            // use reflection to populate all fields.
            List<string> DestinationPath = new List<string>();
            DestinationPath.AddRange(Path.Split(new string[] { "->" }, StringSplitOptions.RemoveEmptyEntries));

            if (DestinationPath == null || DestinationPath.Count == 0)
            {
                return null;
            }

            return GetField(DestinationPath, o, Path);

        }
        
        // Method to get the values 
        static object GetField(List<string> DestinationPath, object o, string Path)
        {
            // Each recursion level wraps the inner message again. A failure three levels down
            // therefore carries the "Error getting object" prefix three times. The path list is
            // used up in place, as in SetField.
            try
            {
                if (Path.StartsWith("->"))
                {
                    Path = Path.Substring(2);
                }

                if (DestinationPath == null || DestinationPath.Count == 0)
                {
                    throw new Exception("Unable to find the specified object because the path is null or empty.");

                }

           
                // Get the type of the current object.... top level
                Type thisObjectType = o.GetType();

                // if we have just one item left in the path
                if (DestinationPath.Count == 1)
                {
                    // GetProperty(string) finds public properties only and matches the name
                    // case-sensitively.
                    PropertyInfo p1 = thisObjectType.GetProperty(DestinationPath[0]);
                    if (p1 == null)
                    {
                        throw new Exception("Error null property: " + Path);
                    }
                    else
                    {
                        return p1.GetValue(o, null);
                    }
                    // this is the end of the road


                }
                else
                {
                    // this still has more guys in the path. 
                    string newPath = DestinationPath[0];

                    // remove the first element... we don't need it anymore
                    DestinationPath.RemoveAt(0);

                    // set this field
                    PropertyInfo p = thisObjectType.GetProperty(newPath);

                    ImportValues v = new ImportValues();
                    v.Destination = newPath;

                    if (p == null)
                    {
                        throw new Exception("Error null property: " + v.Destination);
                    }

                    if (p.PropertyType.FullName.Contains("Collection"))
                    {

                        // we need to get the items from this list.one at a time.
                        object thisValueList = p.GetValue(o, null);

                        // Returns the value of the first pair whose key equals the next segment,
                        // compared case-sensitively, or "" when none matches. With more segments
                        // after the key, v holds an empty string value, so the result is "" as
                        // well.
                        if (p.PropertyType.FullName.Contains("KeyValuePair"))
                        {

                            if (thisValueList is List<KeyValuePair<String, String>>)
                            {

                                // we need to get the items from this list.one at a time.
                                if (DestinationPath.Count == 1)
                                {
                                    string valuestring = "";
                                    try
                                    {
                                        List<KeyValuePair<String, String>> blist = (List<KeyValuePair<String, String>>)thisValueList;

                                        // Loop thrugh all of the items in the list.
                                        foreach (KeyValuePair<String, String> kvp in blist)
                                        {
                                            if (kvp.Key == DestinationPath[0])
                                            {
                                                return kvp.Value;
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }

                                    // Return empty if not Found
                                    return valuestring;
                                }
                                else
                                {
                                    return GetItemValue(v);
                                }


                            }
                        }
                        else
                        {
                            if (thisValueList is IList)
                            {
                                // we need to get the items from this list.one at a time.
                                IList thislist = (IList)thisValueList;

                                // if we don't yet have any 
                                if (thislist.Count == 0)
                                {
                                    // Reading has a side effect here. An empty list gets a new
                                    // element of its generic argument type added before the walk
                                    // continues, so a read can leave the object graph changed.
                                    // That type needs a public parameterless constructor,
                                    // otherwise the failure comes back wrapped by the catch below.
                                    Type[] thistypearray = thislist.GetType().GetGenericArguments();
                                    if (thistypearray.Length > 0)
                                    {
                                        Type thistype = thistypearray[0];
                                        // we need to create a new object and 
                                        // add it to the list
                                        object newObj = Activator.CreateInstance(thistype);
                                        thislist.Add(newObj);

                                        // when we create it, we need to get the value
                                        return GetField(DestinationPath, newObj, Path);
                                    }
                                }
                                else
                                {
                                    // we need to get the item object at position 0
                                    object thisitem = thislist[0];

                                    // send this new object
                                    return GetField(DestinationPath, thisitem, Path);
                                }

                            }
                            
                        }

                        // Collections that are not lists, key/value collections of another type,
                        // and empty lists without a generic argument all read as "".
                        return "";

                    }
                    else
                    {
                        if (p == null)
                        {
                            throw new Exception(" unable to find object with specified path.");
                        }

                        // this isn't a list, so we just get the new object for the specified setting
                        object thisValue = p.GetValue(o, null);

                        if (p == null)
                        {
                            throw new Exception(" unable to get requested object from field info");
                        }

                        // the new path, and this new object.
                        return GetField(DestinationPath, thisValue, Path);

                    }

                }

            }
            catch (Exception exp)
            {
                throw new Exception("Error getting object: " + Path + ": " + exp.Message.ToString());
            }
        }
        
        // Method to set the value
        static string SetField(ref object o, ImportValues v, List<string> DestinationPath = null)
        {
            if (o == null)
            {
                return "the object is null";
            }

            // Break up the path... if it doesn't already exist
            try
            {
                // if this hasn't been broken up into pieces.... break it up.
                if (DestinationPath == null)
                {
                    DestinationPath = new List<string>();
                }

                // if it hasn't already been broken up)... break up the string into pieces
                if (DestinationPath.Count == 0)
                {
                    // The path list is used up in place. Each level removes its head and hands the
                    // rest down, so the recursion depth equals the segment count. Example:
                    // "->Packages->Weight" splits to [Packages, Weight]. RemoveEmptyEntries drops
                    // the empty piece before the leading arrow.
                    DestinationPath.AddRange(v.Destination.Split(new string[] { "->" }, StringSplitOptions.RemoveEmptyEntries));

                }

                 
                // Get the type of the current object.... top level
                Type thisObjectType = o.GetType();

                // if we have just one item left in the path
                if (DestinationPath.Count == 1)
                {
                    if (v.Value == null)
                    {
                        v.Value = "";
                    }
                    // This should be only a string, int, enum or something... simple.

                    // Set this value..... and return.
                    // Get the value as an object. 
                    object newvalue = GetItemValue(v);

                    // This is the last guy in the list now.
                    // get the property for thsi one.
                    PropertyInfo p1 = thisObjectType.GetProperty(DestinationPath[0]);
                    if (p1 == null)
                    {
                        return "Error setting (" + v.Destination + " with value `" + v.Value + "`) ";
                    }
                    else
                    {

                        // set the value in the main value object
                        try
                        {
                            // The value was converted by v.DestinationType, not by p1's type. If
                            // the two disagree, SetValue throws and the message becomes this
                            // value's error instead of stopping the import.
                            p1.SetValue(o, newvalue, null);
                        }
                        catch (Exception exp)
                        {
                            return "Error setting (" + v.Destination + " with value `" + v.Value + "`) " + exp.Message.ToString(); ;
                        }
                    }
                    // this is the end of the road


                }
                else
                {
                    // this still has more guys in the path. 
                    string newPath = DestinationPath[0];

                    // remove the first element... we don't need it anymore
                    DestinationPath.RemoveAt(0);

                    // set this field
                    PropertyInfo p = thisObjectType.GetProperty(newPath);

                    if (p == null)
                    {
                        return "Error null property: " + v.Destination;
                    }

                    // A property counts as a collection when its type's full name contains
                    // "Collection", e.g. List<T> in System.Collections.Generic. Arrays and list
                    // types whose names lack it take the plain-object branch below.
                    if (p.PropertyType.FullName.Contains("Collection"))
                    {
                        // we need to get the items from this list.one at a time.
                        object thisValueList = p.GetValue(o, null);

                        if (p.PropertyType.FullName.Contains("KeyValuePair"))
                        {

                            // Only List<KeyValuePair<string, string>> is handled. Other key/value
                            // collections fall through without change and with an empty result.
                            // The segment after the list name is the key. Each call appends a new
                            // pair, so importing the same key twice leaves two entries.
                            if (thisValueList is List<KeyValuePair<String, String>>)
                            {

                                // If we don't have a value yet.
                                if (v.Value == null)
                                {
                                    v.Value = "";
                                }

                                object newvalue = GetItemValue(v);

                                List<KeyValuePair<String, String>> blist = (List<KeyValuePair<String, String>>)thisValueList;

                                // we need to get the items from this list.one at a time.
                                if (DestinationPath.Count == 1)   // Should have one because we left one on to get the list.
                                {                        
                                    // this is the keyvaluepair. time to set the liast
                                    string thiskey = DestinationPath[0];
                                    // The converted value is stored as text. A null conversion
                                    // result is stored as "".
                                    string thisvalue = "";
                                    object testvalue = GetItemValue(v);
                                    if (testvalue != null)
                                    {
                                        thisvalue = testvalue.ToString();
                                    }
                                    KeyValuePair<String, String> newItem = new KeyValuePair<String, String>(thiskey, thisvalue);
                                    blist.Add(newItem);
                                    
                                }
                            }
                        }
                        else
                        {
                            if (thisValueList is IList)
                            {

                                // we need to get the items from this list.one at a time.
                                IList thislist = (IList)thisValueList;

                                // if we don't yet have any 
                                if (thislist.Count == 0)
                                {
                                    // Only the first element of a list is ever written. An empty
                                    // list gets one new element of its generic argument type,
                                    // which needs a public parameterless constructor. Every value
                                    // mapped under this list path therefore lands on that same
                                    // single item.
                                    Type[] thistypearray = thislist.GetType().GetGenericArguments();
                                    if (thistypearray.Length > 0)
                                    {
                                        Type thistype = thistypearray[0];
                                        // we need to create a new object and 
                                        // add it to the list
                                        object newObj = Activator.CreateInstance(thistype);
                                        thislist.Add(newObj);

                                        // when we create it, we need to set it the value
                                        return SetField(ref newObj, v, DestinationPath);
                                    }
                                }
                                else
                                {
                                    // we need to get the item object at position 0
                                    object thisitem = thislist[0];

                                    // send this new object
                                    return SetField(ref thisitem, v, DestinationPath);
                                }
                            }
                            
                        }
                        



                    }
                    else
                    {
                        if (p == null)
                        {
                            return "Error setting (" + v.Destination + " with value `" + v.Value + "`) unable to find object with specified path.";
                        }

                        // this isn't a list, so we just get the new object for the specified setting
                        object thisValue = p.GetValue(o, null);
                        if (p == null)
                        {
                            return "Error setting (" + v.Destination + " with value `" + v.Value + "`) unable to get requested object from field info";
                        }

                        // Intermediate objects are never created on this path. A null property
                        // value makes the recursive call return "the object is null".
                        return SetField(ref thisValue, v, DestinationPath);

                        
                    }
                    
                }


                     

            }
            catch (Exception bigproblem)
            {
                // Any exception below is turned into a message, so SetFields goes on with the next
                // value.
                return "Error setting (" + v.Destination + " with value `" + v.Value + "`) " + bigproblem.Message.ToString();
            }

            // An empty string means success. SetFields keeps only non-empty results.
            return "";

        }
        
        // Takes in the value and the destination path, but will look at the instance 
        // of the variable to determine what type of variable this really is.
        static object GetItemValue(ImportValues v)
        {
            try
            {
                // Every conversion failure is swallowed here and yields null rather than an error
                // message.
                if (v.DestinationType.IsEnum == true)
                {
                    // this is already set in the value.... because it's just a string. 
                    Type enumType = v.DestinationType;

                    // This only is required if we end up commiting to a value that isn't valid TO an enum type
                    // we will just use "NONE" at that point.
                    object newItem = null;

                    // Enum matching ignores case and surrounding spaces. With no match, the member
                    // named NONE in any case is returned, or null if the enum has none. Example: "
                    // shipped " matches Shipped, while "xyz" gives NONE.
                    foreach (object item in System.Enum.GetValues(enumType))
                    {
                        // Set the default Value.
                        if (item.ToString().ToUpper() == "NONE")
                        {
                            // set the none object incase any of 
                            // the other values don't match.
                            newItem = item;
                        }
                        if (v.Value.ToUpper().Trim() == item.ToString().ToUpper().Trim())
                        {
                            return item;
                        }
                    }
                    return newItem;

                }
                else if (v.DestinationType == typeof(String))
                {
                    return v.Value;
                }
                else if (v.DestinationType == typeof(Boolean))
                {
                    // Only null, "0" and "false" in any case give false. Everything else,
                    // including "", "no" and "off", gives true.
                    if (v.Value == null || v.Value == "0" || v.Value.ToUpper() == "FALSE")
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    // try to convert to the targetType the value
                    TypeConverter converter = TypeDescriptor.GetConverter(v.DestinationType);
                    // Text the converter cannot parse, such as "abc" for int, throws. The catch
                    // below turns it into null.
                    if (converter != null)
                    {
                        // Cast ConvertFromString(string text) : object to (T)
                        return converter.ConvertFromString(v.Value);
                    }
                }
            }
            catch (Exception )
            {
                // dno anything.
            }

            return null;
        }

        // Method to set the value 
        static void SetField(ref object o, string ObjectPath, ImportValues value)
        {
            if (ObjectPath.StartsWith("->"))
            {
                ObjectPath = ObjectPath.Substring(2);
            }
        }

        /// <summary>
        /// Walks t's public properties recursively and appends one Field per importable property to
        /// items. item is the path prefix. Starting from "" gives paths like
        /// "-&gt;Packages-&gt;Weight", the form SetFields and GetField accept. A property type that
        /// leads back to an enclosing type recurses without end, so the type graph must be acyclic.
        /// </summary>
        public static void GetFields(Type t, string item, ref List<Field> items, string DescriptionStart = "", bool displayItemName = true)
        {
            string requiredfieldstring = "REQUIREDFIELD";

            if (t == null)
            {
                return;
            }

            string DescriptionSpacing = " ▷ ";

            // Get the properties 
            System.Reflection.PropertyInfo[] pi = t.GetProperties();

            foreach (System.Reflection.PropertyInfo info in pi)
            {

                string PropertyTypeName = info.PropertyType.FullName;
                bool showitem = true;   // when we encounter a description attribute...

                // if this is an array or a list. 
                if (info.PropertyType.BaseType == typeof(Array) || PropertyTypeName.StartsWith("System.Collections"))
                {

                    // A KeyValuePair collection is offered as one field. The key is supplied later
                    // as the extra path segment after the list name, e.g. "->Extra->Colour".
                    if (info.PropertyType.FullName.Contains("KeyValuePair"))
                    {
                        Field thisField = new Field();
                        thisField.FieldPath = item + "->" + info.Name;
                        thisField.FieldType = info.PropertyType;
                        thisField.KeyValuePairList = true;

                        // we don't need this unless the file gets BIG and has a lot of items in it.
                        object[] customattributes = info.GetCustomAttributes(false);

                        thisField.Description = info.Name;
                        foreach (var descriptionitem1 in customattributes)
                        {
                            string descriptionitem_string = "";
                            if (descriptionitem1 != null)
                            {
                                descriptionitem_string = descriptionitem1.ToString().ToUpper();

                            }

                            if (descriptionitem1 is DescriptionAttribute)
                            {
                                // If the destination is not visible, we don't put it in the list
                                // which means it would never get into the mapping. 
                                if (((DescriptionAttribute)descriptionitem1).Description == "NOTIMPORTABLE")
                                {
                                    // NOTIMPORTABLE is matched exactly here and in the
                                    // simple-property branch. For class properties the match
                                    // ignores case.
                                    showitem = false;
                                }
                                else
                                {
                                    // but then we still want to get the values of where the guy is in the group.
                                    // and this will get the name of this property item.
                                    thisField.Description = ((DescriptionAttribute)descriptionitem1).Description;
                                }

                            }
                            // Required comes from the attribute's ToString(). Unless overridden,
                            // that is the attribute's full type name, so any attribute class whose
                            // name contains "RequiredField" marks the field.
                            if (descriptionitem_string.Contains(requiredfieldstring))
                            {
                                thisField.Required = true;
                            }
                        }

                        if (DescriptionStart != null)
                        {
                            // Example: a DescriptionStart of "Order" and a description of "Weight"
                            // give "Order ▷ Weight". An empty start gives " ▷ Weight", trimmed to
                            // "▷ Weight". The collection and class branches instead drop the
                            // separator when the start is blank.
                            thisField.Description = DescriptionStart.Trim() + DescriptionSpacing + thisField.Description;
                        }
                        thisField.Description = thisField.Description.Trim();

                        if (info.PropertyType.IsEnum)
                        {
                            thisField.EnumeratedValue = true;
                        }

                        System.Reflection.MethodInfo method5 = info.GetSetMethod();

                        // GetSetMethod() returns only a public setter, so properties with no
                        // setter or a non-public one are not listed.
                        if ((method5 != null && method5.IsPrivate == false))
                        {
                            if (showitem == true)
                            {
                                items.Add(thisField);
                            }
                        }
                        else
                        {
                            // this is a read-only item so we don't need to do anything with it.
                        }



                    }


                    else
                    {
                        string fielddescription = "";

                        object[] customattributes = info.GetCustomAttributes(false);
                        // by default, the first description shoudl be the name, unless we have something better....

                        fielddescription = info.Name;

                        foreach (var descriptionitem1 in customattributes)
                        {
                            // If this is a description attribute
                            if (descriptionitem1 is DescriptionAttribute)
                            {
                                // If the destination is not visible, we don't put it in the list
                                // which means it would never get into the mapping. 
                                if (((DescriptionAttribute)descriptionitem1).Description == "NOTIMPORTABLE")
                                {
                                    showitem = false;
                                }
                                else
                                {
                                    // but then we still want to get the values of where the guy is in the group.
                                    // and this will get the name of this property item.
                                    fielddescription = ((DescriptionAttribute)descriptionitem1).Description;
                                }

                            }
                        }

                        if (showitem == true)
                        {

                            string newDescription = DescriptionStart;
                            if (newDescription.Trim() == "")
                            {
                                newDescription = fielddescription;
                            }
                            else
                            {
                                newDescription = DescriptionStart.Trim() + DescriptionSpacing + fielddescription;
                            }

                            string DestinationPath = item + "->" + info.Name;

                            Type thisitemplustype = null;
                            // The element type is the single generic argument or the array element
                            // type. Dictionary<K,V> has two arguments and is not an array, so
                            // GetElementType gives null and the recursion returns at the null
                            // check. A List<string> recurses into string, whose properties have no
                            // setters, so it adds nothing.
                            Type[] thisitemplus = info.PropertyType.GetGenericArguments();
                            if (thisitemplus.Length == 1)
                            {
                                thisitemplustype = thisitemplus[0];
                            }
                            else
                            {
                                thisitemplustype = info.PropertyType.GetElementType();
                            }

                            ObjectsToFields.GetFields(thisitemplustype, DestinationPath, ref items, newDescription, true);
                        }

                    }

                }
                else if ((PropertyTypeName.StartsWith("System.") || info.PropertyType.IsEnum == true) && info.PropertyType.IsPublic == true)
                {

                    // Covers types in the System namespace, such as string, DateTime and
                    // Nullable<T>, plus enums. IsPublic is false for nested types, so an enum
                    // declared inside a class matches neither this branch nor the class branch and
                    // is not listed.
                    Field thisField = new Field();
                    thisField.FieldPath = item + "->" + info.Name;
                    thisField.FieldType = info.PropertyType;

                    // we don't need this unless the file gets BIG and has a lot of items in it.
                    object[] customattributes = info.GetCustomAttributes(false);

                    thisField.Description = info.Name;
                    foreach (var descriptionitem1 in customattributes)
                    {
                        string descriptionitem_string = "";
                        if (descriptionitem1 != null)
                        {
                            descriptionitem_string = descriptionitem1.ToString().ToUpper();

                        }

                        if (descriptionitem1 is DescriptionAttribute)
                        {
                            // If the destination is not visible, we don't put it in the list
                            // which means it would never get into the mapping. 
                            if (((DescriptionAttribute)descriptionitem1).Description == "NOTIMPORTABLE")
                            {
                                showitem = false;
                            }
                            else
                            {
                                // but then we still want to get the values of where the guy is in the group.
                                // and this will get the name of this property item.
                                thisField.Description = ((DescriptionAttribute)descriptionitem1).Description;
                            }

                        }
                        if (descriptionitem_string.Contains(requiredfieldstring))
                        {
                            thisField.Required = true;
                        }
                    }

                    if (DescriptionStart != null)
                    {
                        thisField.Description = DescriptionStart.Trim() + DescriptionSpacing + thisField.Description;
                    }
                    thisField.Description = thisField.Description.Trim();

                    if (info.PropertyType.IsEnum)
                    {
                        thisField.EnumeratedValue = true;
                    }

                    System.Reflection.MethodInfo method3 = info.GetSetMethod();

                    if ((method3 != null && method3.IsPrivate == false && showitem == true))
                    {
                        items.Add(thisField);
                    }

                }
                // If this is a class, it won't be in the list and we need to get its properties as well.
                else if (info.PropertyType.IsClass == true)
                {
                    // A class-typed property is not listed itself. Its description becomes the
                    // prefix for its own properties, and NOTIMPORTABLE hides the whole subtree.
                    bool showhisitem = true;

                    string description = "";

                    if (pi.Count<PropertyInfo>(k => k.PropertyType == info.PropertyType) > 0)
                    {
                        try
                        {
                            description = info.Name;
                            foreach (object decritem1 in info.GetCustomAttributes(false))
                            {
                                if (decritem1 is DescriptionAttribute)
                                {
                                    DescriptionAttribute thisitem = (DescriptionAttribute)decritem1;
                                    if (thisitem.Description.ToUpper() == "NOTIMPORTABLE")
                                    {
                                        showhisitem = false;
                                    }
                                    else
                                    {
                                        description = thisitem.Description;
                                    }
                                }
                            }
                        }
                        catch (Exception )
                        {
                            // just in case there is an error on the higher level, this way we will at least get the name of the item
                            description = info.Name;
                        }
                    }

                    if (DescriptionStart != null && DescriptionStart.Trim() != "")
                    {
                        description = DescriptionStart.Trim() + DescriptionSpacing + description;
                    }
                    description = description.Trim();


                    if (showhisitem == true)
                    {
                        if (item.Trim().ToLower().Contains("packages"))
                        {
                            DescriptionSpacing = DescriptionSpacing ?? "";
                        }

                        string destinationitem = item + "->" + info.Name;
                        ObjectsToFields.GetFields(info.PropertyType, destinationitem, ref items, description, true);
                    }

                }


            }
        }
    }
   
}
