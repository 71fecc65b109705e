/*
 * Searches object graphs by reflection for a value named by an XmlElement or XmlAttribute name, by
 * a property name, or by a list index, and flattens objects into "Name: value" strings. The public
 * and internal entry points walk an object's public properties in the order GetProperties returns
 * them. A property whose type name does not start with "System" is treated as a nested object and
 * searched recursively. List<T> and array values are searched element by element. In every search
 * the first non-null result ends the walk. The private helpers are shared between the element-name
 * and attribute-name searches, and the class keeps no state between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace PELVAVIO.Print.Utilities
{
    public class Reflection
    {
        /// <summary>
        /// Returns the XML value at position index of the first list found. If o is itself a
        /// List&lt;T&gt; or array, the element is taken directly. With attributeValue, that element
        /// is searched for a matching XmlElement or XmlAttribute name. Without it, its XmlText
        /// value is returned. Otherwise every list- or array-typed property of o is searched in
        /// turn. Null o, a negative index or an index past the end gives null.
        /// </summary>
        public object GetPropertyValueFromListObjectByIndex(object o, int index, string attributeValue = "")
        {
            object returnedPropertyValue = null;

            if (o != null && index >= 0)
            {

                Type objectType = o.GetType();

                // && binds tighter than ||, so this reads as "a constructed List<T>, or any
                // array". Other IList types such as ArrayList fall to the property search below.
                if (objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(List<>) ||
                    objectType.IsArray)
                {
                    IList listObject = (IList)o;

                    // Count >= index + 1 is the same as index < Count. For example, a list of 3
                    // accepts 0 to 2, and index 3 returns null.
                    if (listObject.Count >= (index + 1))
                    {
                        if (!string.IsNullOrWhiteSpace(attributeValue))
                        {
                            returnedPropertyValue = GetPropertyValueFromObjectByXmlElementAttributeValue(listObject[index], attributeValue);

                        }
                        else
                            returnedPropertyValue = GetXmlTextPropertyValue(listObject[index]);

                    }

                }
                else
                {
                    PropertyInfo[] objPropertyInfo = objectType.GetProperties();

                    foreach (PropertyInfo property in objPropertyInfo)
                    {
                        // Each public property getter is run before its type is checked, even when
                        // the property is not a list.
                        object propertyValue = objectType.InvokeMember(property.Name,
                            BindingFlags.GetProperty, null, o, null);

                        if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(List<>) ||
                            property.PropertyType.IsArray)
                        {

                            // A null list property ends in null through the o != null check at the
                            // top of the recursive call.
                            returnedPropertyValue = GetPropertyValueFromListObjectByIndex(propertyValue, index, attributeValue);
                            if (returnedPropertyValue != null)
                                break;

                        }

                    }

                }

            }

            return returnedPropertyValue;
        }




        /// <summary>
        /// Follows the same walk as GetPropertyValueFromListObjectByIndex, but it returns the list
        /// element itself rather than a value read from it.
        /// </summary>
        public object GetPropertyFromListObjectByIndex(object o, int index, string attributeValue = "")
        {
            object returnedPropertyValue = null;

            if (o != null && index >= 0)
            {

                Type objectType = o.GetType();

                if (objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(List<>) ||
                    objectType.IsArray)
                {
                    IList listObject = (IList)o;

                    if (listObject.Count >= (index + 1))
                    {
                        returnedPropertyValue = listObject[index];
                    }

                }
                else
                {
                    PropertyInfo[] objPropertyInfo = objectType.GetProperties();

                    foreach (PropertyInfo property in objPropertyInfo)
                    {
                        object propertyValue = objectType.InvokeMember(property.Name,
                            BindingFlags.GetProperty, null, o, null);

                        if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(List<>) ||
                            property.PropertyType.IsArray)
                        {

                            returnedPropertyValue = GetPropertyFromListObjectByIndex(propertyValue, index, attributeValue);
                            if (returnedPropertyValue != null)
                                break;

                        }

                    }

                }

            }

            return returnedPropertyValue;
        }



        /// <summary>
        /// Returns the raw value of the first property whose XmlElement or XmlAttribute name equals
        /// attributeValue. Each property is first checked for a direct match. If it has none, its
        /// value is searched further. Nested objects are searched with this same method. Lists are
        /// searched with the value variant, which returns XmlText values for matched nested
        /// objects.
        /// </summary>
        public object GetPropertyFromObjectByXmlElementAttributeValue(object o, string attributeValue)
        {

            object returnedPropertyValue = null;

            if (o != null && !string.IsNullOrWhiteSpace(attributeValue))
            {

                Type objectType = o.GetType();
                PropertyInfo[] objPropertyInfo = objectType.GetProperties();
                foreach (PropertyInfo property in objPropertyInfo)
                {

                    string propertyName = property.Name;

                    returnedPropertyValue = GetPropertyByXMLElementAttributeValue(o, attributeValue, objectType, property);

                    if (returnedPropertyValue != null)
                        break;

                    // List<T> reports as "System.Collections.Generic.List`1[...]", so it fails the
                    // first test and reaches the list branch. An array of a custom type, such as a
                    // name ending in "Item[]", does not start with "System" but is kept out of the
                    // first branch by !IsArray.
                    if (string.Compare(property.PropertyType.ToString().Substring(0, 6), "System") != 0 && !property.PropertyType.IsArray)
                    // If string.Compare(property.PropertyType.ToString().Substring(0, 6), "System") != 0 then the property is an object not one of the basic data types
                    {

                        returnedPropertyValue = GetPropertyFromSubClass(o, attributeValue, objectType, property);
                        if (returnedPropertyValue != null)
                            break;

                    }
                    else if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(List<>) ||
                        property.PropertyType.IsArray)
                    {

                        returnedPropertyValue = GetPropertyFromList(o, attributeValue, objectType, property);
                        if (returnedPropertyValue != null)
                            break;

                    }

                }

            }

            return returnedPropertyValue;

        }


        /// <summary>
        /// Matches on the property itself by XmlAttribute name only. The nested and list searches
        /// reuse the element-name helpers, which accept either an XmlElement or an XmlAttribute
        /// name.
        /// </summary>
        public object GetPropertyFromObjectByXmlAttributeAttributeValue(object o, string attributeValue)
        {

            object returnedPropertyValue = null;

            if (o != null && !string.IsNullOrWhiteSpace(attributeValue))
            {

                Type objectType = o.GetType();
                PropertyInfo[] objPropertyInfo = objectType.GetProperties();
                foreach (PropertyInfo property in objPropertyInfo)
                {

                    string propertyName = property.Name;

                    returnedPropertyValue = GetPropertyByXMLAttributeAttributeValue(o, attributeValue, objectType, property);

                    if (returnedPropertyValue != null)
                        break;

                    if (string.Compare(property.PropertyType.ToString().Substring(0, 6), "System") != 0 && !property.PropertyType.IsArray)
                    // If string.Compare(property.PropertyType.ToString().Substring(0, 6), "System") != 0 then the property is an object not one of the basic data types
                    {

                        returnedPropertyValue = GetPropertyFromSubClass(o, attributeValue, objectType, property);
                        if (returnedPropertyValue != null)
                            break;

                    }
                    else if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(List<>) ||
                        property.PropertyType.IsArray)
                    {

                        returnedPropertyValue = GetPropertyFromList(o, attributeValue, objectType, property);
                        if (returnedPropertyValue != null)
                            break;

                    }

                }

            }

            return returnedPropertyValue;

        }



        /// <summary>
        /// A variant that returns values rather than objects. A nested-object property whose
        /// XmlElement name matches gives that object's XmlText value. A scalar property matching by
        /// XmlElement or XmlAttribute name gives its raw value. Lists are searched element by
        /// element, each with this method.
        /// </summary>
        public object GetPropertyValueFromObjectByXmlElementAttributeValue(object o, string attributeValue)
        {

            object returnedPropertyValue = null;

            if (o != null && !string.IsNullOrWhiteSpace(attributeValue))
            {

                Type objectType = o.GetType();
                PropertyInfo[] objPropertyInfo = objectType.GetProperties();
                foreach (PropertyInfo property in objPropertyInfo)
                {

                    string propertyName = property.Name;

                    if (string.Compare(property.PropertyType.ToString().Substring(0, 6), "System") != 0 && !property.PropertyType.IsArray)
                    // If string.Compare(property.PropertyType.ToString().Substring(0, 6), "System") != 0 then the property is an object not one of the basic data types
                    {
                        object[] attributes = property.GetCustomAttributes(true);
                        foreach (object attribute in attributes)
                        {

                            XmlElementAttribute xmlElementAttribute = attribute as XmlElementAttribute;

                            if (xmlElementAttribute != null)
                            {

                                if (xmlElementAttribute.ElementName == attributeValue)
                                {

                                    object propertyValue = objectType.InvokeMember(property.Name,
                                        BindingFlags.GetProperty, null, o, null);

                                    if (propertyValue != null)
                                        returnedPropertyValue = GetXmlTextPropertyValue(propertyValue);
                                    // The first matching XmlElement ends the attribute scan even
                                    // if the property is null. The fallback below then searches
                                    // inside the same property.
                                    break;

                                }

                            }

                        }

                        // When a nested object has no matching name of its own, its inner
                        // properties are searched by name through the raw-object search.
                        if (returnedPropertyValue == null)
                            returnedPropertyValue = GetPropertyFromSubClass(o, attributeValue, objectType, property);

                        if (returnedPropertyValue != null)
                            break;

                    }
                    else if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(List<>) ||
                        property.PropertyType.IsArray)
                    {


                        returnedPropertyValue = GetPropertyFromList(o, attributeValue, objectType, property);
                        if (returnedPropertyValue != null)
                            break;

                    }
                    else
                    {

                        returnedPropertyValue = GetPropertyByXMLElementAttributeValue(o, attributeValue, objectType, property);
                        if (returnedPropertyValue != null)
                            break;

                    }

                }

            }

            return returnedPropertyValue;

        }



        /// <summary>
        /// Returns the value of the property marked [XmlText]. If there are several, the last one
        /// read wins, because the loop does not stop at the first. As a fallback, a type with
        /// exactly one public property returns that property's value, but only when that property
        /// carries at least one custom attribute, since the check runs inside the attribute loop. o
        /// must be non-null.
        /// </summary>
        private object GetXmlTextPropertyValue(object o)

        {
            object returnedPropertyValue = null;
            Type objectType = o.GetType();
            PropertyInfo[] objPropertyInfo = objectType.GetProperties();

            foreach (PropertyInfo property in objPropertyInfo)

            {
                object[] attributes = property.GetCustomAttributes(true);

                foreach (object attribute in attributes)
                {

                    XmlTextAttribute xmlTextAttribute = attribute as XmlTextAttribute;

                    if (xmlTextAttribute != null)
                    {

                        returnedPropertyValue = objectType.InvokeMember(property.Name,
                            BindingFlags.GetProperty, null, o, null);


                    }
                    if (returnedPropertyValue == null)
                    {
                        // Count<PropertyInfo>() on the array equals its Length. A class with one
                        // property marked [XmlElement("x")] whose value is "abc" therefore returns
                        // "abc".
                        if (objPropertyInfo.Count<PropertyInfo>() == 1)

                        {
                            returnedPropertyValue = objectType.InvokeMember(property.Name,
                                BindingFlags.GetProperty, null, o, null);

                        }
                    }

                }



            }

            return returnedPropertyValue;

        }



        /// <summary>
        /// Reads the property and searches its value by XmlElement or XmlAttribute name. A null
        /// value gives null without searching.
        /// </summary>
        private object GetPropertyFromSubClass(object o, string attributeValue, Type objectType, PropertyInfo property)
        // If string.Compare(property.PropertyType.ToString().Substring(0, 6), "System") != 0 then the property is an object not one of the basic data types
        {

            object returnedPropertyValue = null;

            object propertyValue = objectType.InvokeMember(property.Name,
                BindingFlags.GetProperty, null, o, null);

            if (propertyValue != null)
                returnedPropertyValue = GetPropertyFromObjectByXmlElementAttributeValue(propertyValue, attributeValue);
            // Recursively search the property value as it is not a System type


            return returnedPropertyValue;

        }


        /// <summary>
        /// Elements are searched with the value variant, so a match inside a list yields an XmlText
        /// value for a nested object. Null elements give null and are passed over.
        /// </summary>
        private object GetPropertyFromList(object o, string attributeValue, Type objectType, PropertyInfo property)

        {
            object returnedPropertyValue = null;
            // Reflect through all properties of the objects in the list individually 

            object propertyValue = objectType.InvokeMember(property.Name,
                BindingFlags.GetProperty, null, o, null);

            if (propertyValue != null)
            {

                IList objectList = (IList)propertyValue;

                foreach (object listObject in objectList)
                {

                    returnedPropertyValue = GetPropertyValueFromObjectByXmlElementAttributeValue(listObject, attributeValue);

                    if (returnedPropertyValue != null)
                        break;

                }

            }

            return returnedPropertyValue;

        }



        /// <summary>
        /// Compares attributeValue with ordinal, case-sensitive equality against each XmlElement
        /// ElementName or XmlAttribute AttributeName on the property. A match whose value is null
        /// does not end the scan, so another attribute on the same property can still match.
        /// </summary>
        private object GetPropertyByXMLElementAttributeValue(object o, string attributeValue, Type objectType, PropertyInfo property)

        {

            object returnedPropertyValue = null;

            object[] attributes = property.GetCustomAttributes(true);

            foreach (object attribute in attributes)
            {


                XmlElementAttribute xmlElementAttribute = attribute as XmlElementAttribute;




                if (xmlElementAttribute != null)
                {

                    if (xmlElementAttribute.ElementName == attributeValue)
                    {


                        returnedPropertyValue = objectType.InvokeMember(property.Name,
                            BindingFlags.GetProperty, null, o, null);

                        if (returnedPropertyValue != null)

                            break;

                    }

                }
                else
                {
                    XmlAttributeAttribute xmlAttributeAttribute = attribute as XmlAttributeAttribute;

                    if (xmlAttributeAttribute != null)
                    {

                        if (xmlAttributeAttribute.AttributeName == attributeValue)
                        {


                            returnedPropertyValue = objectType.InvokeMember(property.Name,
                                BindingFlags.GetProperty, null, o, null);

                            if (returnedPropertyValue != null)
                                break;

                        }

                    }




                }

            }

            return returnedPropertyValue;

        }

        /// <summary>
        /// Same as the helper above, but only XmlAttribute names are compared.
        /// </summary>
        private object GetPropertyByXMLAttributeAttributeValue(object o, string attributeValue, Type objectType, PropertyInfo property)

        {

            object returnedPropertyValue = null;

            object[] attributes = property.GetCustomAttributes(true);

            foreach (object attribute in attributes)
            {
                XmlAttributeAttribute xmlAttributeAttribute = attribute as XmlAttributeAttribute;

                if (xmlAttributeAttribute != null)
                {

                    if (xmlAttributeAttribute.AttributeName == attributeValue)
                    {

                        returnedPropertyValue = objectType.InvokeMember(property.Name,
                            BindingFlags.GetProperty, null, o, null);

                        if (returnedPropertyValue != null)
                            break;

                    }

                }

            }

            return returnedPropertyValue;

        }





        /// <summary>
        /// Reads attributes declared on o's type rather than on its properties. On a match, it
        /// reads the property named attributeValue itself. o must be non-null, because it is not
        /// checked before GetType.
        /// </summary>
        internal object GetAttributeFromObjectByXmlElementAttributeValue(object o, string attributeValue)
        {

            object returnedPropertyValue = null;

            Type objectType = o.GetType();

            foreach (object attribute in Attribute.GetCustomAttributes(objectType))
            {
                XmlElementAttribute xmlElementAttribute = attribute as XmlElementAttribute;

                if (xmlElementAttribute != null)
                {

                    if (xmlElementAttribute.ElementName == attributeValue)
                    {

                        returnedPropertyValue = objectType.InvokeMember(attributeValue,
                            BindingFlags.GetProperty, null, o, null);

                        if (returnedPropertyValue != null)
                            break;

                    }

                }

            }

            return returnedPropertyValue;

        }



        /// <summary>
        /// Every property except an indexer is read before its name is compared, so getters run even for properties
        /// that are passed over. The name comparison is case-sensitive. A direct name match ends
        /// the search even when its value is null.
        /// </summary>
        internal object GetPropertyFromObjectByPropertyName(object o, string name)
        {

            object returnedPropertyValue = null;

            if (o != null && !string.IsNullOrWhiteSpace(name))
            {

                Type objectType = o.GetType();
                PropertyInfo[] objPropertyInfo = objectType.GetProperties();
                foreach (PropertyInfo property in objPropertyInfo)
                {

                    string propertyName = property.Name;

                    // Indexers are skipped because InvokeMember with no arguments cannot read
                    // them.
                    if (property.GetIndexParameters().Length > 0)
                        continue;

                    object propertyValue = objectType.InvokeMember(property.Name,

                        BindingFlags.GetProperty, null, o, null);

                    if (string.Compare(property.Name, name) == 0)

                    {

                        returnedPropertyValue = propertyValue;
                        break;

                    }

                    // The list test must come before the "System" test. Otherwise arrays of custom
                    // types, whose names do not start with "System", would be searched as plain
                    // objects instead of element by element.
                    if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(List<>) ||
                        property.PropertyType.IsArray)
                    {

                        returnedPropertyValue = GetPropertyFromListByPropertyName(propertyValue, name);

                        if (returnedPropertyValue != null)
                            break;

                    }
                    else if (string.Compare(property.PropertyType.ToString().Substring(0, 6), "System") != 0)

                    {

                        returnedPropertyValue = GetPropertyFromObjectByPropertyName(propertyValue, name);
                        if (returnedPropertyValue != null)
                            break;

                    }

                }

            }

            return returnedPropertyValue;

        }



        /// <summary>
        /// Walks a List&lt;T&gt; or array. An element whose full type name (namespace-qualified,
        /// from Type.ToString) equals name is returned itself. Any other element is searched by
        /// property name. The first non-null result wins. Other collection types give null.
        /// </summary>
        internal object GetPropertyFromListByPropertyName(object list, string name)
        {

            object returnedPropertyValue = null;


            if (list != null && !string.IsNullOrWhiteSpace(name))
            {
                Type listType = list.GetType();

                if (listType.IsGenericType && listType.GetGenericTypeDefinition() == typeof(List<>) || listType.IsArray)
                {
                    IList genericList = (IList)list;

                    foreach (object listObject in genericList)
                    {

                        Type objectType = listObject.GetType();
                        if (objectType.ToString() == name)
                        {

                            returnedPropertyValue = listObject;

                        }
                        else
                        {

                            returnedPropertyValue = GetPropertyFromObjectByPropertyName(listObject, name);

                        }


                        if (returnedPropertyValue != null)
                            break;

                    }

                }

            }

            return returnedPropertyValue;

        }



        /// <summary>
        /// Flattens o into "Name: value" strings. List&lt;T&gt; values, detected by their runtime
        /// type, are expanded through the list method. Values whose declared type name is not a
        /// "System" type are flattened recursively, and a null one adds nothing. Every other
        /// property adds one line.
        /// </summary>
        internal List<string> GetAllPropertyValuesFromObjectAsString(object o)
        {
            List<string> listReturn = new List<string>();

            if (o != null)
            {

                Type objectType = o.GetType();
                PropertyInfo[] objPropertyInfo = objectType.GetProperties();
                foreach (PropertyInfo property in objPropertyInfo)
                {

                    object propertyValue = objectType.InvokeMember(property.Name,

                        BindingFlags.GetProperty, null, o, null);


                    Type propertyType = propertyValue?.GetType();

                    if (propertyType != null && propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof(List<>))

                    {

                        listReturn.AddRange(GetAllPropertyValuesFromGenericListAsString(propertyValue));

                    }
                    else if (string.Compare(property.PropertyType.ToString().Substring(0, 6), "System") != 0)
                    {
                        object subClassPropertyValue = objectType.InvokeMember(property.Name,

                            BindingFlags.GetProperty, null, o, null);
                        listReturn.AddRange(GetAllPropertyValuesFromObjectAsString(subClassPropertyValue));

                    }
                    else

                    {

                        // A null value gives "Name: " with nothing after it, because ?. yields
                        // null and concatenation treats null as empty.
                        listReturn.Add(property.Name + ": " +

                            objectType.InvokeMember(property.Name,
                            BindingFlags.GetProperty, null, o, null)?.ToString());

                    }

                }

            }

            return listReturn;

        }




        /// <summary>
        /// For a List&lt;T&gt;, each element is flattened using the properties of the generic
        /// argument type. Each line is prefixed with the element's index, for example "0-Code: A1".
        /// A property whose type name contains "Collections" is expanded recursively, and a value
        /// that is not a List&lt;T&gt;, such as a dictionary, adds nothing. Input that is not a
        /// List&lt;T&gt; gives an empty list.
        /// </summary>
        internal List<string> GetAllPropertyValuesFromGenericListAsString(object list)

        {

            List<string> listReturn = new List<string>();

            Type listType = list.GetType();

            if (listType.IsGenericType && listType.GetGenericTypeDefinition() == typeof(List<>))
            {

                IList genericList = (IList)list;

                Type elementType = listType.GetGenericArguments()[0];

                PropertyInfo[] objPropertyInfo = elementType.GetProperties();


                for (int i = 0; i < genericList.Count; i++)

                {

                    foreach (PropertyInfo property in objPropertyInfo)

                    {
                        if (property.PropertyType.ToString().Contains("Collections"))
                        {

                            // The nested collection is read by name from the element, which also
                            // searches the element's non-System sub-objects if the name is not
                            // found directly.
                            object propertyValue = GetPropertyValueFromObject(genericList[i], property.Name);
                            if (propertyValue != null)
                                listReturn.AddRange(GetAllPropertyValuesFromGenericListAsString(propertyValue));

                        }
                        else
                        {

                            listReturn.Add(i.ToString() + "-" + property.Name + ": " +

                                GetPropertyValueFromGenericList(genericList, i, property.Name)?.ToString());

                        }



                    }

                }

            }

            return listReturn;

        }



        /// <summary>
        /// Depth-first search by exact, case-sensitive property name. A direct match returns at
        /// once, even when its value is null. Otherwise non-System properties are searched through
        /// GetPropertyValueFromObject. A null or whitespace name throws.
        /// </summary>
        internal object GetPropertyValueCustomAttributeFromObject(object o, string name, Type aType)

        {

            object propertyValue = null;



            if (!string.IsNullOrWhiteSpace(name))

            {



                Type objectType = o.GetType();

                PropertyInfo[] objPropertyInfo = objectType.GetProperties();

                for (int i = 0; i < objPropertyInfo.Length; i++)

                {



                    if (string.Compare(objPropertyInfo[i].Name, name) == 0)

                    {

                        propertyValue = objectType.InvokeMember(name,

                            BindingFlags.GetProperty, null, o, null);

                        break;

                    }

                    else

                    // If string.Compare(property.PropertyType.ToString().Substring(0, 6), "System") != 0 then the property is an object not one of the basic data types

                    {

                        if (string.Compare(objPropertyInfo[i].PropertyType.ToString().Substring(0, 6), "System") != 0)

                        {

                            object value = objectType.InvokeMember(objPropertyInfo[i].Name,

                                BindingFlags.GetProperty, null, o, null);

                            propertyValue = GetPropertyValueFromObject(value, name);

                            if (propertyValue != null)

                                break;

                        }

                    }

                }

            }

            else

            {

                // MethodBase.GetCurrentMethod() puts this method's signature at the front of the
                // message.
                throw new Exception(MethodBase.GetCurrentMethod()?.ToString() + ": Name value cannot be null or empty!");

            }



            return propertyValue;

        }



        /// <summary>
        /// Returns the value of the first property named name, searching non-System sub-objects
        /// depth-first. A direct match wins over nested ones only if it comes earlier in property
        /// order. List&lt;T&gt; properties have "System" type names and are not searched. A null or
        /// whitespace name throws, and o must be non-null.
        /// </summary>
        internal object GetPropertyValueFromObject(object o, string name)

        {

            object propertyValue = null;



            if (!string.IsNullOrWhiteSpace(name))

            {



                Type objectType = o.GetType();

                PropertyInfo[] objPropertyInfo = objectType.GetProperties();

                for (int i = 0; i < objPropertyInfo.Length; i++)

                {


                    if (string.Compare(objPropertyInfo[i].Name, name) == 0)

                    {

                        propertyValue = objectType.InvokeMember(name,

                            BindingFlags.GetProperty, null, o, null);

                        break;

                    }

                    else  // If string.Compare(property.PropertyType.ToString().Substring(0, 6), "System") != 0 then the property is an object not one of the basic data types

                    {

                        if (string.Compare(objPropertyInfo[i].PropertyType.ToString().Substring(0, 6), "System") != 0)

                        {

                            object value = objectType.InvokeMember(objPropertyInfo[i].Name,

                                BindingFlags.GetProperty, null, o, null);

                            // A null sub-object is skipped, so the search moves on to the next
                            // property.
                            if (value != null)
                                propertyValue = GetPropertyValueFromObject(value, name);

                            if (propertyValue != null)

                                break;

                        }

                    }

                }

            }

            else

            {

                throw new Exception(MethodBase.GetCurrentMethod()?.ToString() + ": Name value cannot be null or empty!");

            }



            return propertyValue;

        }



        /// <summary>
        /// Reads property name from the element at index of a List&lt;T&gt;, with nested search
        /// through GetPropertyValueFromObject. For example, a list of 3 with index 1 reads from
        /// element 1. An index out of range or a non-List&lt;T&gt; input returns null, and a null
        /// or whitespace name throws.
        /// </summary>
        internal object GetPropertyValueFromGenericList(object list, int index, string name)

        {

            object propertyValue = null;


            if (!string.IsNullOrWhiteSpace(name))

            {

                Type listType = list.GetType();

                if (listType.IsGenericType && listType.GetGenericTypeDefinition() == typeof(List<>))

                {

                    IList genericList = (IList)list;

                    for (int i = 0; i < genericList.Count; i++)

                    {

                        // The loop visits every element but acts only when i equals index, so at
                        // most one element is searched.
                        if (i == index)

                        {

                            propertyValue = GetPropertyValueFromObject(genericList[i], name);

                            if (propertyValue != null)
                                break;

                        }

                    }

                }

            }

            else

            {

                throw new Exception(MethodBase.GetCurrentMethod()?.ToString() + ": Name value cannot be null or empty!");

            }



            return propertyValue;

        }

    }
}
