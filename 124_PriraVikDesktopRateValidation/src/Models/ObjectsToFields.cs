/*
 * Maps flat text values onto nested object graphs by reflection, using paths of property names
 * joined by "->". GetFields walks a type's public properties recursively and emits a Field for
 * each importable leaf, with a path such as "->Sender->City" and a label built with " ▷ "
 * separators. SetFields takes ImportValues whose Destination uses those paths, converts each text
 * value to the property's type through GetItemValue and writes it, collecting error strings
 * instead of throwing. GetField reads a value back along the same path. For collections only the
 * first element is visited, and both reading and writing add a new element to an empty generic
 * list so the path can continue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.RateValidation.Models
{
    public static class ObjectsToFields
    {

        /// <summary>
        /// Processes values in order and continues after a failed entry, so the returned array
        /// holds one message per failed value and is empty when all succeed. A later value
        /// overwrites an earlier one with the same destination.
        /// </summary>
        public static string[] SetFields(ref object o, List<ImportValues> values)
        {
            Type t = o.GetType();
            List<string> Errors = new List<string>();
            int PackageIndex = 0;
            foreach(ImportValues v in values)
            {

                if(v.Destination.StartsWith("->Packages"))
                {
                    PackageIndex++;
                }
                // Each call starts with a null path list, so SetField splits this value's own
                // Destination afresh.
                string ex = SetField(ref o, v);

                if(ex.Length > 0)
                {
                    Errors.Add(ex);
                }
            }
            return Errors.ToArray();
        }

        /// <summary>
        /// Returns null for a null or blank path, or one made only of a separator such as "-&gt;".
        /// Otherwise the path "-&gt;Sender-&gt;City" becomes the segment list [Sender, City], and
        /// the recursive overload resolves it against o.
        /// </summary>
        public static object GetField(string Path, object o)
        {
            if(Path == null || Path.Trim() == "")
                return null;

            if(Path.StartsWith("->"))
                Path = Path.Substring(2);

            //convert the object path into a hierarchical path list "field->subfield->array->subfield"... 

            List<string> l = new List<string>();
            // RemoveEmptyEntries makes doubled or trailing separators harmless: "Sender->->City->"
            // still yields [Sender, City].
            l.AddRange(Path.Split(new string[]{"->"},StringSplitOptions.RemoveEmptyEntries));
            if(l == null || l.Count == 0)
                return null;

            return GetField(l, o, Path);
        }

        /// <summary>
        /// Consumes DestinationPath from the front, one segment per recursion level, so the list
        /// passed in is emptied down to its last segment and cannot be reused by the caller. Any
        /// exception is rethrown as a new Exception prefixed with "Error getting object:" and the
        /// path, including a NullReferenceException when an intermediate property is null. Each
        /// enclosing level wraps it again.
        /// </summary>
        static object GetField(List<String> DestinationPath, object o, string Path)
        {
            try
            {
                if(Path.StartsWith("->"))
                    Path = Path.Substring(2);

                if(DestinationPath == null || DestinationPath.Count == 0)
                {
                    throw new System.Exception("Unable to find the specified object because the path is null or empty.");
                }

                Type t=o.GetType();

                // On the last segment the property's value is returned as stored, boxed for value
                // types; a missing property throws.
                if(DestinationPath.Count == 1)
                {
                    PropertyInfo pi = t.GetProperty(DestinationPath[0]);
                    if(pi == null)
                        throw new System.Exception("Error null property: " + Path);

                    object r=pi.GetValue(o,null);
                    return r;
                }
                else
                {
                    //pop the first element off of the list since this list is populated from the root when its started...
                    //additional elements are added to the list as we recursively call into the internals of the object...

                    string Destination = DestinationPath[0];
                    DestinationPath.RemoveAt(0);

                    PropertyInfo pi=t.GetProperty(Destination);

                    ImportValues SetObject=new ImportValues();
                    SetObject.Destination = Destination;


                    if(pi == null)
                    {
                        throw new System.Exception("Error null property: " + SetObject.Destination);
                    }

                    // The test is on the type's full name, so List<T>, other types in
                    // System.Collections namespaces, and any type whose name contains "Collection"
                    // take this branch.
                    if(pi.PropertyType.FullName.Contains("Collection"))
                    {
                        //its a list so get the list and set o to an object of the list Type...

                        object subpl=pi.GetValue(o, null);

                        if(pi.PropertyType.FullName.Contains("KeyValuePair"))
                        {
                            //need to iterate thru the key value pairs looking for the key we want, get it and set it!
                            if(subpl is List<KeyValuePair<string, string>>)
                            {
                                // With exactly one segment left, that segment is the key. The
                                // first pair with that key wins, and a missing key yields an empty
                                // string rather than null.
                                if(DestinationPath.Count==1)
                                {
                                    //the next part of the list is the key we need to look for so get the value...

                                    string Value="";

                                    try
                                    {
                                        foreach(KeyValuePair<string, string> kv in(List<KeyValuePair<string, string>>)subpl)
                                        {
                                            if(kv.Key==DestinationPath[0])
                                            {
                                                return kv.Value;
                                            }
                                        }

                                    }
                                    catch(Exception)
                                    {
                                    }

                                    return Value;

                                }
                                else
                                {
                                    // With more than one segment after the list there is nothing
                                    // to descend into. SetObject keeps its default string type and
                                    // empty Value, so GetItemValue returns string.Empty.
                                    return(GetItemValue(SetObject));
                                }

                            }
                        }
                        else
                        {
                            //its a subobject so cast the returned object to IList so we can get the first element...

                            if(subpl is IList)
                            {

                                IList plist=(IList)subpl;


                                // Reading through an empty generic list adds a new default element
                                // of the list's item type to it, so GetField can change the object
                                // it reads. A list whose type has no generic arguments returns an
                                // empty string instead.
                                if(plist.Count==0)
                                {
                                    //if the list is zero, we still need to add the remaning path into the object...


                                    System.Type[] genarg=plist.GetType().GetGenericArguments();
                                    if(genarg.Length == 0)
                                        return"";


                                    // Activator.CreateInstance needs a public parameterless
                                    // constructor on the item type; if it has none, the catch
                                    // below wraps the exception.
                                    object gha=Activator.CreateInstance(genarg[0]);
                                    plist.Add(gha);

                                    return(GetField(DestinationPath, gha, Path));
                                }
                                else
                                {

                                    //set o to the first item of the list... it will be used below...

                                    object gha=plist[0];
                                    // Only the first element is ever read. Paths have no index
                                    // syntax, so later elements cannot be reached here.
                                    return(GetField(DestinationPath, gha, Path));
                                }
                            }
                        }
                    }
                    else
                    {


                        if(pi == null)
                        {
                            throw new System.Exception(" unable to find object with specified path.");
                        }

                        //get the object and recurse into it...

                        object gbp=pi.GetValue(o, null);

                        if(pi == null)
                        {
                            throw new System.Exception(" unable to get requested object from field info");
                        }

                        // A null property value is passed on as o, and the next level's
                        // o.GetType() throws, surfacing as an "Error getting object" message.
                        return(GetField(DestinationPath, gbp, Path));
                    }
                }

                // Reached when the collection value is not an IList, or is a key-value list that
                // is not List<KeyValuePair<string, string>>.
                return"";
            }
            catch(Exception ex)
            {
                throw new System.Exception("Error getting object: " + Path + ": " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Writes v.Value at v.Destination and returns an empty string on success or a descriptive
        /// error string on failure. The outer catch turns every exception into such a string, so
        /// this method does not throw to SetFields. DestinationPath is null on the first call; it
        /// is then filled from v.Destination and consumed one segment per recursion.
        /// </summary>
        static string SetField(ref object o, ImportValues v, List<String> DestinationPath=null)
        {


            // A null object arises when an intermediate property is null, so that path fails with
            // this message.
            if(o == null)
                return"the object is null";


            Type t=o.GetType();

            try
            {


                if(DestinationPath == null)
                    DestinationPath=new List<string>();

                if(DestinationPath.Count == 0)
                {
                    DestinationPath.AddRange(v.Destination.Split(new string[]{"->"},StringSplitOptions.RemoveEmptyEntries));
                }


                if(DestinationPath.Count == 1)
                {
                    // A null Value becomes an empty string before conversion, which GetItemValue
                    // relies on when it upper-cases the text.
                    if(v.Value == null)
                        v.Value="";

                    PropertyInfo pi=t.GetProperty(DestinationPath[0]);
                    // The target type is taken from the property itself, replacing whatever the
                    // caller put in DestinationType, and this change stays on v after the call.
                    if(v.DestinationType != pi.PropertyType)
                    {
                        v.DestinationType=pi.PropertyType;
                    }


                    object o1=null;

                    // On a conversion failure the destination property is reset to a default and
                    // the error is rethrown into the outer catch, so the caller still gets an
                    // error string. SetDefault receives the whole Destination, so it finds a
                    // property only when that path names a property of o directly, e.g. "->Weight"
                    // but not "->Sender->Weight".
                    try
                    {
                        o1=GetItemValue(v);
                    }
                    catch(Exception ex)
                    {
                        //use default (reflection can't handle setting nulls, etc..)...
                        SetDefault(v.Destination, ref o);
                        throw ex;
                    }

                    if(pi == null)
                        return"Error setting (" + v.Destination + " with value `" + v.Value + "`) ";


                    try
                    {
                        // Assignment failures, such as a type mismatch or a property with no
                        // setter, are reported with the exception's message appended.
                        pi.SetValue(o, o1, null);
                    }
                    catch(Exception ex)
                    {
                        return"Error setting (" + v.Destination + " with value `" + v.Value + "`) " + ex.Message.ToString();
                    }
                }
                else
                {

                    //pop the first element off of the list since this list is populated from the root when its started...
                    //additional elements are added to the list as we recursively call into the internals of the object...

                    string Destination = DestinationPath[0];
                    DestinationPath.RemoveAt(0);


                    //get the property and recursively call set field with the NEXT part of the path...

                    PropertyInfo pi=t.GetProperty(Destination);


                    if(pi == null)
                    {
                        return"Error null property: " + v.Destination;
                    }

                    // As in GetField, the branch is chosen by the type's full name containing
                    // "Collection".
                    if(pi.PropertyType.FullName.Contains("Collection"))
                    {
                        //its a list so get the list and set o to an object of the list Type...

                        object subpl=pi.GetValue(o, null);

                        if(pi.PropertyType.FullName.Contains("KeyValuePair"))
                        {
                            //need to iterate thru the key value pairs looking for the key we want, get it and set it!
                            if(subpl is List<KeyValuePair<string, string>>)
                            {
                                if(v.Value == null)
                                    v.Value="";

                                object rubish=GetItemValue(v);

                                List<KeyValuePair<string, string>> kvps=(List<KeyValuePair<string, string>>)subpl;
                                // Each write appends a new pair even when the key already exists,
                                // so setting "->Extras->Color" twice leaves two Color entries, and
                                // GetField returns the first. With more than one segment left,
                                // nothing is written and the method returns an empty string.
                                if(DestinationPath.Count == 1)
                                {
                                    //the next part of the list is the key we need to look for so get the value...

                                    string KeyValuePairKey=DestinationPath[0];
                                    string KeyValuePairValue="";
                                    // The value is converted with v.DestinationType as the caller
                                    // set it, which defaults to string, and is then turned back
                                    // into text with ToString.
                                    object GetItemValueResult=GetItemValue(v);
                                    if(GetItemValueResult != null)
                                    {
                                        KeyValuePairValue=GetItemValueResult.ToString();
                                    }

                                    KeyValuePair<string, string> kvp=new KeyValuePair<string, string>(KeyValuePairKey, KeyValuePairValue);

                                    kvps.Add(kvp);
                                }

                            }
                        }
                        else
                        {
                            //its a subobject so cast the returned object to IList so we can get the first element...

                            if(subpl is IList)
                            {

                                IList plist=(IList)subpl;


                                // An empty generic list gets a new default element of its item
                                // type, and the rest of the path is written into it. A non-generic
                                // empty list falls through, and the write reports success without
                                // setting anything.
                                if(plist.Count == 0)
                                {
                                    //if the list is zero, we still need to add the remaning path into the object...


                                    System.Type[] genarg=plist.GetType().GetGenericArguments();
                                    if(genarg.Length != 0)
                                    {
                                        object gha=Activator.CreateInstance(genarg[0]);
                                        plist.Add(gha);

                                        return SetField(ref gha, v, DestinationPath);
                                    }
                                }
                                else
                                {

                                    //set o to the first item of the list... it will be used below...

                                    object gha=plist[0];
                                    // A non-empty list always receives the value in its first
                                    // element, so "->Packages->Weight" sets only
                                    // Packages[0].Weight.
                                    return SetField(ref gha, v, DestinationPath);
                                }
                            }
                        }
                    }
                    else
                    {


                        if(pi == null)
                        {
                            return"Error setting (" + v.Destination + " with value `" + v.Value + "`) unable to find object with specified path.";
                        }

                        //get the object and recurse into it...

                        object gbp=pi.GetValue(o, null);

                        if(pi == null)
                        {
                            return"Error setting (" + v.Destination + " with value `" + v.Value + "`) unable to get requested object from field info";
                        }

                        // A null property value becomes o in the next call and is reported there
                        // as "the object is null".
                        return SetField(ref gbp, v, DestinationPath);
                    }
                }
            }
            catch(Exception ex)
            {
                return"Error setting (" + v.Destination + " with value `" + v.Value + "`) " + ex.Message.ToString();
            }

            return"";
        }

        /// <summary>
        /// Resets one property of parent to a default after a failed conversion. An enum gets its
        /// member named NONE, ignoring case; DateTime, int, double, decimal and string get their
        /// zero or empty values. Any other type, a missing property, or an enum without NONE leaves
        /// the property unchanged, and every exception is swallowed.
        /// </summary>
        static void SetDefault(string path, ref object parent)
        {
            try
            {
                if(parent == null)
                    return;

                if(string.IsNullOrEmpty(path))
                    return;

                // Only the leading separator is removed; the remainder must be a single property
                // name for GetProperty to find it.
                if(path.StartsWith("->"))
                    path=path.Substring(2);

                PropertyInfo p=parent.GetType().GetProperty(path);
                if(p == null)
                    return;
                if(p.PropertyType.IsEnum)
                {
                    foreach(object o in Enum.GetValues(p.PropertyType))
                    {
                        if(o.ToString().ToUpper() == "NONE")
                        {
                            p.SetValue(parent, o, null);
                        }
                    }
                }
                else
                {
                    if(p.PropertyType == typeof(DateTime))
                    {
                        DateTime dt=new DateTime();
                        p.SetValue(parent, dt, null);
                    }
                    else
                    {
                        if(p.PropertyType == typeof(int))
                        {
                            int nu=0;
                            p.SetValue(parent, nu, null);
                        }
                        else
                        {
                            if(p.PropertyType == typeof(double))
                            {
                                double dt=0.0;
                                p.SetValue(parent, dt, null);
                            }
                            else
                            {
                                if(p.PropertyType == typeof(decimal))
                                {
                                    decimal dt=new decimal();
                                    p.SetValue(parent, dt, null);
                                }
                                else
                                {
                                    if(p.PropertyType == typeof(string))
                                    {
                                        string dt="";
                                        p.SetValue(parent, dt, null);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Converts v.Value to v.DestinationType. Enums match a member name, ignoring case and
        /// surrounding spaces. Bools accept several truthy spellings. DateTime text must parse.
        /// Every other type goes through its TypeDescriptor converter. A failure from any branch is
        /// rethrown as "Error converting value" with the offending text.
        /// </summary>
        static object GetItemValue(ImportValues v)
        {
            try
            {
                if(v.DestinationType.IsEnum)
                {
                    object NoneEnum=null;
                    //its an enum, look for the item using the text of the enum...
                    foreach(object o in Enum.GetValues(v.DestinationType))
                    {
                        // The scan visits every member and records NONE as the fallback. So
                        // "ground " returns a member named GROUND, while "xyz" returns NONE, or
                        // null when the enum has no NONE member.
                        if(o.ToString().ToUpper() == "NONE")
                        {
                            NoneEnum=o;
                        }

                        if(v.Value.ToUpper().Trim() == o.ToString().ToUpper().Trim())//care, enums can't have spaces
                        {
                            return o;
                        }
                    }

                    return NoneEnum;
                }

                if(v.DestinationType == typeof(string))
                {
                    return string.IsNullOrEmpty(v.Value) ? string.Empty : v.Value;
                }

                if((v.DestinationType == typeof(bool)) ||
                    (v.DestinationType == typeof(bool)) ||
                    (v.DestinationType == typeof(bool?)))
                {
                    try
                    {
                        string bo=string.IsNullOrEmpty(v.Value) ? string.Empty : v.Value;
                        bo=bo.ToUpper().Trim();
                        // Only TRUE, T, YES, Y and 1, after trimming and upper-casing, give true.
                        // Empty text and anything else give false, so a bool? target never
                        // receives null.
                        if(bo == "TRUE" || bo == "T" || bo == "YES" || bo == "Y" || bo == "1")
                        {
                            return true;
                        }
                        return false;
                    }
                    catch(Exception)
                    {
                        return false;
                    }
                }

                if(v.DestinationType == typeof(DateTime))
                {
                    DateTime dt=new DateTime();

                    // Empty text fails TryParse, so an empty DateTime value throws; parsing
                    // follows the current culture.
                    if(DateTime.TryParse(string.IsNullOrEmpty(v.Value) ? string.Empty : v.Value, out dt) == false)
                    {
                        throw new Exception("Unable to convert `" + v.Value);
                    }

                    return dt;
                }

                {
                    // Numeric and other types use their standard converter, so "12" becomes the
                    // int 12, and "abc" for an int throws into the catch below.
                    TypeConverter tc=TypeDescriptor.GetConverter(v.DestinationType);
                    if(tc != null)
                    {
                        return tc.ConvertFromString(v.Value);
                    }
                }



            }
            catch(Exception ex)
            {
                // The wrapped message quotes the raw text, with null shown as empty.
                string val=string.IsNullOrEmpty(v.Value) ? string.Empty : v.Value;
                throw new Exception("Error converting value `" + val + "`:  " + ex.Message);
            }

            return null;

        }


        static void SetField(ref object o, string ObjectPath, ImportValues value)
        {
            if(ObjectPath.StartsWith("->"))
                ObjectPath = ObjectPath.Substring(2);
        }

        /// <summary>
        /// Appends a Field to items for each importable leaf property of t, recursing into
        /// class-typed properties and into the element type of arrays and collections. item is the
        /// path so far, and each field's path is item + "-&gt;" + property name. DescriptionStart
        /// is the label so far, joined to the next label with " ▷ ". A property is skipped when its
        /// DescriptionAttribute text is NOTIMPORTABLE, and a leaf field is added only if the
        /// property has a public setter.
        /// </summary>
        public static void GetFields(Type t, string item, ref List<Field> items, string DescriptionStart="", bool displayItemName=true)
        {
            string RequiredFieldMarker="REQUIREDFIELD";

            // A null type ends the recursion. This is how a collection whose element type cannot
            // be found, such as a two-argument Dictionary, contributes nothing.
            if(t == null)
                return;

            string Divider=" ▷ ";

            PropertyInfo[] pi=t.GetProperties();


            foreach(System.Reflection.PropertyInfo info in pi)
            {
                string TypeFullName=info.PropertyType.FullName;
                bool Import=true;

                // Arrays and anything in a System.Collections namespace take this branch. A type
                // whose full name mentions KeyValuePair becomes one field marked KeyValuePairList,
                // while other collections are flattened into their element type's fields under the
                // same path.
                if(info.PropertyType.BaseType == typeof(System.Array) || TypeFullName.StartsWith("System.Collections"))
                {
                    if(info.PropertyType.FullName.Contains("KeyValuePair"))
                    {
                        Field f=new Field();
                        f.FieldPath=item + "->" + info.Name;
                        f.FieldType=info.PropertyType;
                        f.KeyValuePairList=true;

                        object[] attributes=info.GetCustomAttributes(false);
                        f.Description=info.Name;

                        foreach(object o in attributes)
                        {
                            string o_string="";

                            if(o != null)
                            {
                                o_string=o.ToString().ToUpper();
                            }

                            if(o is DescriptionAttribute)
                            {
                                if(((System.ComponentModel.DescriptionAttribute)o).Description == "NOTIMPORTABLE")
                                {
                                    Import=false;
                                }
                                else
                                {
                                    f.Description=((DescriptionAttribute)o).Description;

                                }
                            }

                            // Required is set when any attribute's ToString() text, upper-cased,
                            // contains REQUIREDFIELD; the DescriptionAttribute text itself is not
                            // checked for it.
                            if(o_string.Contains(RequiredFieldMarker))
                            {
                                f.Required=true;
                            }
                        }

                        // DescriptionStart defaults to "", so a top-level field labeled Rates gets
                        // " ▷ Rates", trimmed to "▷ Rates"; a start of "Sender" gives "Sender ▷
                        // Rates".
                        if(DescriptionStart != null)
                            f.Description=DescriptionStart.Trim() + Divider + f.Description;

                        f.Description=f.Description.Trim();

                        if(info.PropertyType.IsEnum)
                        {
                            f.EnumeratedValue=true;
                        }


                        //exclude any fields that are NOT publicly editable (for example, Weight.WeightType is publicly visible so its excluded and only WeightType is allowed, otherwise it shows up as WeightType AND Weight.WeightType) 
                        MethodInfo mi=info.GetSetMethod();
                        // GetSetMethod() without arguments returns only a public setter, so
                        // read-only or privately settable properties are not listed.
                        if(mi != null && !mi.IsPrivate)
                        {
                            //and only add the fields that are not marked as NOTIMPORTABLE

                            if(Import)
                                items.Add(f);
                        }
                    }
                    else
                    {

                        string Descr="";

                        object[] attributes=info.GetCustomAttributes(false);
                        Descr=info.Name;

                        foreach(object o in attributes)
                        {

                            if(o is DescriptionAttribute)
                            {
                                if(((DescriptionAttribute)o).Description == "NOTIMPORTABLE")
                                {
                                    Import=false;
                                }
                                else
                                {
                                    Descr=((DescriptionAttribute)o).Description;
                                }
                            }
                        }

                        if(Import)
                        {
                            string useddescr=DescriptionStart;
                            // Unlike the leaf branches, an empty start here yields the element
                            // label alone, with no leading divider.
                            if(useddescr.Trim() == "")
                            {
                                useddescr=Descr;
                            }
                            else
                            {
                                useddescr=(DescriptionStart.Trim() + Divider + Descr);
                            }

                            string file=item + "->" + info.Name;

                            System.Type ty=null;

                            System.Type[] genarg=info.PropertyType.GetGenericArguments();
                            // The element type is the single generic argument of a List<T>-like
                            // type, otherwise the array element type. For a Package[] property
                            // named Packages, fields become "->Packages->Weight" and so on.
                            if(genarg.Length == 1)
                            {
                                ty=genarg[0];
                            }
                            else
                            {
                                ty=info.PropertyType.GetElementType();
                            }


                            GetFields(ty, file, ref items, useddescr, true);
                        }
                    }
                }
                else
                {
                    // Leaf fields are public types from System namespaces, such as string, int,
                    // DateTime or Nullable<T>, plus enums. IsPublic is false for nested types, so
                    // an enum declared inside another class is not listed.
                    if((TypeFullName.StartsWith("System.") && info.PropertyType.IsPublic) || info.PropertyType.IsEnum)
                    {

                        //exclude any fields that are NOT publicly editable (for example, Weight.WeightType is publicly visible so its excluded and only WeightType is allowed, otherwise it shows up as WeightType AND Weight.WeightType) 

                        if(info.PropertyType.IsPublic)
                        {
                            Field f=new Field();
                            f.FieldPath=item + "->" + info.Name;
                            f.FieldType=info.PropertyType;

                            object[] attributes=info.GetCustomAttributes(false);

                            //description / title

                            f.Description=info.Name;

                            foreach(object o in attributes)
                            {
                                string o_string="";

                                if(o != null)
                                {
                                    o_string=o.ToString().ToUpper();
                                }

                                if(o is System.ComponentModel.DescriptionAttribute)
                                {
                                    if(((System.ComponentModel.DescriptionAttribute)o).Description == "NOTIMPORTABLE")
                                    {
                                        Import=false;
                                    }
                                    else
                                    {
                                        f.Description=((System.ComponentModel.DescriptionAttribute)o).Description;

                                    }
                                }

                                if(o_string.Contains(RequiredFieldMarker))
                                {
                                    f.Required=true;
                                }
                            }

                            //field name

                            if(DescriptionStart != null)
                                f.Description=DescriptionStart.Trim() + Divider + f.Description;

                            f.Description=f.Description.Trim();

                            if(info.PropertyType.IsEnum)
                            {
                                f.EnumeratedValue=true;
                            }


                            //exclude any fields that are NOT publicly editable (for example, Weight.WeightType is publicly visible so its excluded and only WeightType is allowed, otherwise it shows up as WeightType AND Weight.WeightType) 
                            MethodInfo mi=info.GetSetMethod();
                            if(mi != null && !mi.IsPrivate)
                            {
                                //and only add the fields that are not marked as NOTIMPORTABLE

                                if(Import)
                                    items.Add(f);
                            }
                        }
                    }
                    else
                    {

                        // Other classes are descended into, with their label prefixed to the
                        // children's labels. Value types outside System that are not enums, such
                        // as user-defined structs, are skipped.
                        if(info.PropertyType.IsClass)
                        {
                            bool import=true;
                            string TypeDescription="";

                            if(pi.Count(k => k.PropertyType == info.PropertyType) > 0)
                            {
                                try
                                {
                                    TypeDescription=info.Name;


                                    foreach(object o in info.GetCustomAttributes(false))
                                    {
                                        if(o is DescriptionAttribute)
                                        {
                                            DescriptionAttribute d=(DescriptionAttribute)o;
                                            // Here NOTIMPORTABLE is matched ignoring case, whereas
                                            // the other branches compare it exactly.
                                            if((d.Description ?? "").ToUpper() == "NOTIMPORTABLE")
                                            {
                                                import=false;
                                            }
                                            else
                                            {
                                                TypeDescription=d.Description;
                                            }
                                        }
                                    }




                                }
                                catch(Exception)
                                {
                                    TypeDescription=info.Name;
                                }
                            }


                            if(DescriptionStart != null)
                            {
                                if(DescriptionStart.Trim() != "")
                                {
                                    TypeDescription=DescriptionStart.Trim() + Divider + TypeDescription;
                                }
                            }

                            TypeDescription=TypeDescription.Trim();


                            if(import)
                            {
                                if(item.Trim().ToLower().Contains("packages"))
                                {
                                    Divider=Divider ?? "";
                                }
                                string Dir=item + "->" + info.Name;
                                // The child walk starts from this property's path and label. When
                                // the top call starts with an empty item and label, a City
                                // property under Sender yields the path "->Sender->City" and the
                                // label "Sender ▷ City".
                                GetFields(info.PropertyType, Dir, ref items, TypeDescription);
                            }
                        }
                    }
                }
            }
        }
    }

}
