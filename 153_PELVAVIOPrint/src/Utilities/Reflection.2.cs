/*
 * Walks object graphs by reflection, mostly classes marked with System.Xml.Serialization
 * attributes. It finds a value by the name given in an XmlElement or XmlAttribute attribute, by
 * property name, or by list position, and flattens objects into "Name: value" strings. Each search
 * reads public properties in GetProperties order and checks the current level first. It then
 * descends into list items or into properties whose type name does not start with "System", and
 * returns the first non-null hit. The private helpers are shared steps: GetPropertyFromSubClass
 * and GetPropertyFromList recurse back into the XmlElement searches, and GetXmlTextPropertyValue
 * unwraps an element to its XmlText content.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace PELVAVIO.Print.Utilities
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of lookups.
    /// </summary>
    public class Reflection
    {
        /// <summary>
        /// Takes the element at index from o itself when o is a List&lt;T&gt; or array, otherwise
        /// from the first of o's own list-typed properties that has such an element. It returns
        /// that element's XmlElement-named property when attributeValue is given, else its XmlText
        /// value.
        /// </summary>
        public object GetPropertyValueFromListObjectByIndex(object o, int index, string attributeValue = "")
        {
            object obj = null;

            if (o != null && index >= 0)
            {
                Type oType = o.GetType();

                // Only List<T> and arrays count as lists here; other IList types such as ArrayList
                // go to the property branch.
                if ((oType.IsGenericType && oType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) || oType.IsArray)
                {
                    System.Collections.IList list = (System.Collections.IList)o;

                    // Bounds check: with 3 items, index 2 passes (3 >= 3) and index 3 fails,
                    // leaving null.
                    if (list.Count >= (index + 1))
                    {
                        if (!string.IsNullOrWhiteSpace(attributeValue))
                        {
                            obj = GetPropertyValueFromObjectByXmlElementAttributeValue(list[index], attributeValue);
                        }
                        else
                        {
                            obj = GetXmlTextPropertyValue(list[index]);
                        }
                    }
                }
                else
                {
                    PropertyInfo[] props = oType.GetProperties();
                    foreach (var p in props)
                    {
                        // Every getter on o is invoked before its type is checked, so non-list
                        // properties are read too.
                        object obj2 = oType.InvokeMember(p.Name, System.Reflection.BindingFlags.GetProperty, null, o, null);

                        if ((p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) || p.PropertyType.IsArray)
                        {
                            // obj2 may be null; the recursive call then returns null and the loop
                            // moves on to the next list property.
                            obj = GetPropertyValueFromListObjectByIndex(obj2, index, attributeValue);
                            if (obj != null)
                            {
                                break;
                            }

                        }
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Same search as GetPropertyValueFromListObjectByIndex, but returns the raw element at
        /// index; attributeValue is passed along but takes no part in choosing the element.
        /// </summary>
        public object GetPropertyFromListObjectByIndex(object o, int index, string attributeValue = "")
        {
            object obj = null;

            if (o != null && index >= 0)
            {
                Type oType = o.GetType();

                if ((oType.IsGenericType && oType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) || oType.IsArray)
                {
                    System.Collections.IList list = (System.Collections.IList)o;

                    if (list.Count >= (index + 1))
                    {
                        obj = list[index];
                    }
                }
                else
                {
                    PropertyInfo[] props = oType.GetProperties();
                    foreach (var p in props)
                    {
                        object obj2 = oType.InvokeMember(p.Name, System.Reflection.BindingFlags.GetProperty, null, o, null);

                        if ((p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) || p.PropertyType.IsArray)
                        {
                            obj = GetPropertyFromListObjectByIndex(obj2, index, attributeValue);
                            if (obj != null)
                            {
                                break;
                            }

                        }
                    }
                }
            }

            return obj;
        }


        /// <summary>
        /// Depth-first search for the value of the first property whose XmlElement ElementName or
        /// XmlAttribute AttributeName equals attributeValue. At each property it checks the
        /// property's own attributes first. It then recurses into nested classes through
        /// GetPropertyFromSubClass, or into list items through GetPropertyFromList, which switches
        /// to the XmlText-returning search for each item.
        /// </summary>
        public object GetPropertyFromObjectByXmlElementAttributeValue(object o, string attributeValue)
        {
            object obj = null;
            if (o != null && !string.IsNullOrWhiteSpace(attributeValue))
            {
                Type oType = o.GetType();
                PropertyInfo[] props = oType.GetProperties();
                foreach (var p in props)
                {
                    string name = p.Name;

                    // A property named in its attribute but holding null does not stop the search;
                    // the helper returns null and the loop goes on to nested objects.
                    obj = GetPropertyByXMLElementAttributeValue(o, attributeValue, oType, p);
                    if (obj != null) { break; }

                    // The property's type is treated as a nested class unless it is an array or its
                    // full name starts with "System". Lists are List<T> and therefore begin with
                    // "System", so they fall to the else branch.
                    if (!p.PropertyType.IsArray && string.Compare(p.PropertyType.ToString().Substring(0, 6), "System") != 0)
                    {
                        obj = GetPropertyFromSubClass(o, attributeValue, oType, p);
                        if (obj != null) { break; }
                    }
                    else if ((p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) || p.PropertyType.IsArray)
                    {
                        obj = GetPropertyFromList(o, attributeValue, oType, p);
                        if (obj != null) { break; }
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Like the XmlElement search above, but the direct check at each level matches only
        /// XmlAttribute names. Nested classes and list items are still searched through the
        /// XmlElement-based helpers, which also match XmlAttribute names.
        /// </summary>
        public object GetPropertyFromObjectByXmlAttributeAttributeValue(object o, string attributeValue)
        {
            object obj = null;
            if (o != null && !string.IsNullOrWhiteSpace(attributeValue))
            {
                Type oType = o.GetType();
                PropertyInfo[] props = oType.GetProperties();
                foreach (var p in props)
                {
                    string name = p.Name;

                    obj = GetPropertyByXMLAttributeAttributeValue(o, attributeValue, oType, p);
                    if (obj != null) { break; }

                    // Arrays are not excluded here, so an array whose type name does not start
                    // with "System" goes to GetPropertyFromSubClass rather than
                    // GetPropertyFromList.
                    if (string.Compare(p.PropertyType.ToString().Substring(0, 6), "System") != 0)
                    {
                        obj = GetPropertyFromSubClass(o, attributeValue, oType, p);
                        if (obj != null) { break; }
                    }
                    else if ((p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) || p.PropertyType.IsArray)
                    {
                        obj = GetPropertyFromList(o, attributeValue, oType, p);
                        if (obj != null) { break; }
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Returns the XmlText content of a matched nested object instead of the object itself. For
        /// class-typed properties, a matching XmlElement name yields that object's XmlText value.
        /// Lists are searched item by item with this same method. System-typed scalars are matched
        /// directly by XmlElement or XmlAttribute name and returned as they are.
        /// </summary>
        public object GetPropertyValueFromObjectByXmlElementAttributeValue(object o, string attributeValue)
        {
            object obj = null;
            if (o != null && !string.IsNullOrWhiteSpace(attributeValue))
            {
                Type oType = o.GetType();
                PropertyInfo[] props = oType.GetProperties();
                foreach (var p in props)
                {
                    string name = p.Name;

                    if (!p.PropertyType.IsArray && string.Compare(p.PropertyType.ToString().Substring(0, 6), "System") != 0)
                    {
                        object[] propAttrs = p.GetCustomAttributes(true);
                        foreach (object propAttr in propAttrs)
                        {
                            XmlElementAttribute xea = propAttr as XmlElementAttribute;
                            if (xea != null)
                            {
                                if (xea.ElementName == attributeValue)
                                {
                                    object objTemp = oType.InvokeMember(p.Name, System.Reflection.BindingFlags.GetProperty, null, o, null);
                                    // A matched property holding null gives null, and the break
                                    // leaves only the attribute loop; the sub-class search below
                                    // then runs on the same property.
                                    obj = objTemp != null ? GetXmlTextPropertyValue(objTemp) : null;
                                    break;
                                }
                            }
                        }

                        if (obj == null)
                        {
                            // The descent uses the raw-object search, so a match found below this
                            // level comes back as the property value itself rather than its
                            // XmlText content.
                            obj = GetPropertyFromSubClass(o, attributeValue, oType, p);
                        }

                        if (obj != null) { break; }
                    }
                    else if ((p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) || p.PropertyType.IsArray)
                    {
                        obj = GetPropertyFromList(o, attributeValue, oType, p);
                        if (obj != null) { break; }
                    }
                    else
                    {
                        obj = GetPropertyByXMLElementAttributeValue(o, attributeValue, oType, p);
                        if (obj != null) { break; }
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Returns the value of the property marked XmlText; when several are marked, the last one
        /// read wins. The single-property fallback runs inside the attribute loop, so it applies
        /// only if that one property has at least one custom attribute; a lone property with no
        /// attributes yields null.
        /// </summary>
        private object GetXmlTextPropertyValue(object o)
        {
            object obj = null;
            Type oType = o.GetType();
            PropertyInfo[] props = oType.GetProperties();
            foreach (var p in props)
            {
                object[] propAttrs = p.GetCustomAttributes(true);
                foreach (object propAttr in propAttrs)
                {
                    XmlTextAttribute xea = propAttr as XmlTextAttribute;
                    if (xea != null)
                    {
                        obj = oType.InvokeMember(p.Name, System.Reflection.BindingFlags.GetProperty, null, o, null);
                    }

                    if (obj == null)
                    {
                        // Count() is the LINQ count over the array, the same as props.Length.
                        if (props.Count() == 1)
                        {
                            obj = oType.InvokeMember(p.Name, System.Reflection.BindingFlags.GetProperty, null, o, null);
                        }
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Reads property p of o and runs the raw-object XmlElement search on its value; a null
        /// value gives null without recursing.
        /// </summary>
        private object GetPropertyFromSubClass(object o, string attributeValue, Type t, PropertyInfo p)
        {
            object obj = null;

            object objTemp = t.InvokeMember(p.Name, System.Reflection.BindingFlags.GetProperty, null, o, null);

            if (objTemp != null)
            {
                obj = GetPropertyFromObjectByXmlElementAttributeValue(objTemp, attributeValue);
            }

            return obj;
        }

        /// <summary>
        /// Reads list property p and tries each item with the XmlText-returning search, stopping at
        /// the first non-null result. The IList cast holds because every caller passes only
        /// List&lt;T&gt; or array properties.
        /// </summary>
        private object GetPropertyFromList(object o, string attributeValue, Type t, PropertyInfo p)
        {
            object obj = null;
            object objTemp = t.InvokeMember(p.Name, System.Reflection.BindingFlags.GetProperty, null, o, null);
            if (objTemp != null)
            {
                System.Collections.IList list = (System.Collections.IList)objTemp;
                foreach (object oList in list)
                {
                    obj = GetPropertyValueFromObjectByXmlElementAttributeValue(oList, attributeValue);
                    if (obj != null) { break; }
                }
            }

            return obj;
        }

        /// <summary>
        /// Checks only p's own attributes and returns p's value when an XmlElement ElementName or
        /// XmlAttribute AttributeName equals attributeValue. A name match with a null value keeps
        /// scanning the remaining attributes.
        /// </summary>
        private object GetPropertyByXMLElementAttributeValue(object o, string attributeValue, Type t, PropertyInfo p)
        {
            object obj = null;
            object[] propAttrs = p.GetCustomAttributes(true);
            foreach (object propAttr in propAttrs)
            {
                XmlElementAttribute xea = propAttr as XmlElementAttribute;

                if (xea != null)
                {
                    if (xea.ElementName == attributeValue)
                    {
                        obj = t.InvokeMember(p.Name, System.Reflection.BindingFlags.GetProperty, null, o, null);
                        if (obj != null) { break; }
                    }
                }
                else
                {
                    XmlAttributeAttribute xaa = propAttr as XmlAttributeAttribute;

                    if (xaa != null)
                    {
                        if (xaa.AttributeName == attributeValue)
                        {
                            obj = t.InvokeMember(p.Name, System.Reflection.BindingFlags.GetProperty, null, o, null);
                            if (obj != null) { break; }
                        }
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Same check as above, restricted to XmlAttribute names.
        /// </summary>
        private object GetPropertyByXMLAttributeAttributeValue(object o, string attributeValue, Type t, PropertyInfo p)
        {
            object obj = null;
            object[] propAttrs = p.GetCustomAttributes(true);
            foreach (object propAttr in propAttrs)
            {
                XmlAttributeAttribute xea = propAttr as XmlAttributeAttribute;

                if (xea != null)
                {
                    if (xea.AttributeName == attributeValue)
                    {
                        obj = t.InvokeMember(p.Name, System.Reflection.BindingFlags.GetProperty, null, o, null);
                        if (obj != null) { break; }
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Looks at attributes declared on o's type itself, not on its properties. When one is an
        /// XmlElement whose ElementName equals attributeValue, that name is used as a property name
        /// on o and its value is returned.
        /// </summary>
        internal object GetAttributeFromObjectByXmlElementAttributeValue(object o, string attributeValue)
        {
            object obj = null;

            Type oType = o.GetType();
            object[] classAttrs = Attribute.GetCustomAttributes(oType);
            foreach (Attribute propAttr in classAttrs)
            {
                XmlElementAttribute xea = propAttr as XmlElementAttribute;

                if (xea != null)
                {
                    if (xea.ElementName == attributeValue)
                    {
                        obj = oType.InvokeMember(attributeValue, System.Reflection.BindingFlags.GetProperty, null, o, null);
                        if (obj != null) { break; }
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Depth-first search by exact, case-sensitive property name. A property whose name matches
        /// is returned even if it holds null, because the break does not test the value. Otherwise
        /// list values are searched through GetPropertyFromListByPropertyName and class-typed
        /// values recursively.
        /// </summary>
        internal object GetPropertyFromObjectByPropertyName(object o, string name)
        {
            object obj = null;

            if (o != null && !string.IsNullOrWhiteSpace(name))
            {
                Type oType = o.GetType();
                PropertyInfo[] props = oType.GetProperties();
                foreach (var p in props)
                {
                    string pName = p.Name;

                    // The getter runs before the name test, so every property visited is read even
                    // when only its name matters.
                    object objTemp = oType.InvokeMember(p.Name, System.Reflection.BindingFlags.GetProperty, null, o, null);

                    if (string.Compare(p.Name, name) == 0)
                    {
                        obj = objTemp;
                        break;
                    }

                    if ((p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) || p.PropertyType.IsArray)
                    {
                        obj = GetPropertyFromListByPropertyName(objTemp, name);
                        if (obj != null) { break; }
                    }
                    else if (string.Compare(p.PropertyType.ToString().Substring(0, 6), "System") != 0)
                    {
                        obj = GetPropertyFromObjectByPropertyName(objTemp, name);
                        if (obj != null) { break; }
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// For each item, returns the item itself when its full type name equals name, e.g. an item
        /// of type Ns.Parcel for "Ns.Parcel". Otherwise it searches the item's properties by name,
        /// and the first non-null result wins.
        /// </summary>
        internal object GetPropertyFromListByPropertyName(object list, string name)
        {
            object obj = null;

            if (list != null && !string.IsNullOrWhiteSpace(name))
            {
                Type oType = list.GetType();
                if ((oType.IsGenericType && oType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) || oType.IsArray)
                {
                    System.Collections.IList litem = (System.Collections.IList)list;
                    foreach (var lObj in litem)
                    {
                        Type oType2 = lObj.GetType();
                        if (oType2.ToString() == name)
                        {
                            obj = lObj;
                        }
                        else
                        {
                            obj = GetPropertyFromObjectByPropertyName(lObj, name);
                        }

                        if (obj != null) { break; }
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Flattens o into "Name: value" lines. List&lt;T&gt; values are expanded per item,
        /// class-typed properties recurse, and the rest are joined by string concatenation, so a
        /// null value prints as "Name: ".
        /// </summary>
        internal List<string> GetAllPropertyValuesFromObjectAsString(object o)
        {
            List<string> lstvalues = new List<string>();

            if (o != null)
            {
                Type oType = o.GetType();
                PropertyInfo[] props = oType.GetProperties();
                foreach (var p in props)
                {
                    object obj = oType.InvokeMember(p.Name, System.Reflection.BindingFlags.GetProperty, null, o, null);

                    // The list test uses the value's runtime type, and null falls back to object.
                    // A null list property therefore reaches the System branch through its
                    // declared type and prints with an empty value.
                    Type objType = obj != null ? obj.GetType() : typeof(object);
                    if (objType.IsGenericType && objType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
                    {
                        lstvalues.AddRange(this.GetAllPropertyValuesFromGenericListAsString(obj));
                    }
                    else if (string.Compare(p.PropertyType.ToString().Substring(0, 6), "System") != 0)
                    {
                        // The getter is read again here; the recursive call returns an empty list
                        // when the value is null.
                        object obj2 = oType.InvokeMember(p.Name, System.Reflection.BindingFlags.GetProperty, null, o, null);
                        lstvalues.AddRange(this.GetAllPropertyValuesFromObjectAsString(obj2));
                    }
                    else
                    {
                        lstvalues.Add(p.Name + ": " + oType.InvokeMember(p.Name, System.Reflection.BindingFlags.GetProperty, null, o, null));
                    }
                }
            }

            return lstvalues;
        }

        /// <summary>
        /// Lists each item's properties as "index-Name: value", e.g. "0-Weight: 2.5" for the first
        /// item. It uses the declared element type's properties rather than each item's runtime
        /// type, and anything other than a List&lt;T&gt; gives an empty list.
        /// </summary>
        internal List<string> GetAllPropertyValuesFromGenericListAsString(object list)
        {
            List<string> lstvalues = new List<string>();
            Type oType = list.GetType();
            if (oType.IsGenericType && oType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
            {
                System.Collections.IList litem = (System.Collections.IList)list;
                Type listType = oType.GetGenericArguments()[0];
                PropertyInfo[] pp = listType.GetProperties();
                for (int i = 0; i < litem.Count; i++)
                {
                    foreach (var p in pp)
                    {
                        // Indexer properties are skipped because they cannot be read without index
                        // arguments.
                        if (p.GetIndexParameters().Length > 0) { continue; }
                        // A property whose type name contains "Collections" is fetched by name and
                        // expanded recursively, and its lines carry no index prefix for the outer
                        // item.
                        if (p.PropertyType.ToString().Contains("Collections"))
                        {
                            var o = this.GetPropertyValueFromObject(litem[i], p.Name);
                            lstvalues.AddRange(GetAllPropertyValuesFromGenericListAsString(o));
                        }
                        else
                        {
                            // Each value is looked up by name again through
                            // GetPropertyValueFromGenericList, which searches item i and its
                            // nested objects for the first property with that name.
                            lstvalues.Add(i.ToString() + "-" + p.Name + ": " + this.GetPropertyValueFromGenericList(litem, i, p.Name));
                        }
                    }
                }
            }

            return lstvalues;
        }

        /// <summary>
        /// Searches o and its class-typed property values for a property named name, in the same
        /// way as GetPropertyValueFromObject, and throws when name is null, empty or whitespace.
        /// </summary>
        internal object GetPropertyValueCustomAttributeFromObject(object o, string name, System.Type aType)
        {
            object obj = null;

            if (!string.IsNullOrWhiteSpace(name))
            {
                Type oType = o.GetType();
                PropertyInfo[] props = oType.GetProperties();
                for (int j = 0; j < props.Length; j++)
                {
                    if (string.Compare(props[j].Name, name) == 0)
                    {
                        obj = oType.InvokeMember(name, System.Reflection.BindingFlags.GetProperty, null, o, null);
                        break;
                    }
                    else if (string.Compare(props[j].PropertyType.ToString().Substring(0, 6), "System") != 0)
                    {
                        object obj2 = oType.InvokeMember(props[j].Name, System.Reflection.BindingFlags.GetProperty, null, o, null);
                        obj = obj2 != null ? this.GetPropertyValueFromObject(obj2, name) : null;
                        if (obj != null) { break; }
                    }
                }
            }
            else
            {
                throw new Exception(System.Reflection.MethodBase.GetCurrentMethod() + ": Name value cannot be null or empty!");
            }

            return obj;
        }

        /// <summary>
        /// Returns the value of the first property on o with that exact, case-sensitive name, even
        /// when the value is null. Failing that, each class-typed property's value is searched
        /// recursively and the first non-null result wins. Lists are not entered because their type
        /// names start with "System". A blank name throws.
        /// </summary>
        internal object GetPropertyValueFromObject(object o, string name)
        {
            object obj = null;

            if (!string.IsNullOrWhiteSpace(name))
            {
                Type oType = o.GetType();
                PropertyInfo[] props = oType.GetProperties();
                for (int j = 0; j < props.Length; j++)
                {
                    if (string.Compare(props[j].Name, name) == 0)
                    {
                        obj = oType.InvokeMember(name, System.Reflection.BindingFlags.GetProperty, null, o, null);
                        break;
                    }
                    else if (string.Compare(props[j].PropertyType.ToString().Substring(0, 6), "System") != 0)
                    {
                        object obj2 = oType.InvokeMember(props[j].Name, System.Reflection.BindingFlags.GetProperty, null, o, null);
                        obj = obj2 != null ? this.GetPropertyValueFromObject(obj2, name) : null;
                        if (obj != null) { break; }
                    }
                }
            }
            else
            {
                throw new Exception(System.Reflection.MethodBase.GetCurrentMethod() + ": Name value cannot be null or empty!");
            }

            return obj;
        }

        /// <summary>
        /// Runs GetPropertyValueFromObject on the item at index of a List&lt;T&gt;. An index out of
        /// range or an argument that is not a List&lt;T&gt; gives null, and a blank name throws.
        /// </summary>
        internal object GetPropertyValueFromGenericList(object list, int index, string name)
        {
            object obj = null;

            if (!string.IsNullOrWhiteSpace(name))
            {
                Type oType = list.GetType();
                if (oType.IsGenericType && oType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
                {
                    System.Collections.IList litem = (System.Collections.IList)list;
                    for (int i = 0; i < litem.Count; i++)
                    {
                        if (i == index)
                        {
                            obj = this.GetPropertyValueFromObject(litem[i], name);
                            if (obj != null) { break; }
                        }
                    }
                }
            }
            else
            {
                throw new Exception(System.Reflection.MethodBase.GetCurrentMethod() + ": Name value cannot be null or empty!");
            }

            return obj;
        }
    }
}
