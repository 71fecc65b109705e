/*
 * Static helpers for copying objects and turning them into text. DeepCopy creates a new instance
 * through the parameterless constructor and lets CopyClass walk the readable, writable public
 * properties, recursing into class-typed ones. BinaryCopy and the XML methods instead round-trip
 * the object through a serializer. The enum extensions fetch one attribute from the member's field
 * and return its code or description, with a fallback when the attribute is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

#region

using System.Reflection;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Runtime.Serialization.Formatters.Binary;

#endregion

namespace PELVAVIO.Shipping.BusinessObjects
{
    public static class ReflectionCopy
    {
        /// <summary>
        /// Needs a public parameterless constructor on the input's runtime type, or CreateInstance
        /// throws. Any property that CopyClass cannot copy keeps the value that constructor gave
        /// it.
        /// </summary>
        public static object DeepCopy(this object input)
        {
            if (input == null) return null;

            object newObject = Activator.CreateInstance(input.GetType());
            CopyClass(input, newObject, true);
            return newObject;
        }

        public static object BinaryCopy(object input)
        {
            MemoryStream ms = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(ms, input);
            // Serialize leaves the stream at its end, so rewinding is needed for Deserialize to
            // read anything.
            ms.Position = 0;
            object obj = bf.Deserialize(ms);
            ms = null;
            bf = null;

            return obj;
        }
        
        public static TAttribute GetAttribute<TAttribute>(this Enum value)
   where TAttribute : Attribute
        {
            var type = value.GetType();
            // GetName returns null for a value that matches no single member, such as combined
            // flags, and GetField(null) then throws. SingleOrDefault gives null when there is no
            // such attribute and throws if there are several.
            var name = Enum.GetName(type, value);
            return type.GetField(name)
                .GetCustomAttributes(false)
                .OfType<TAttribute>()
                .SingleOrDefault();
        }

        public static string GetPELVAVIOConversion(this Enum value)
        {
            // A missing attribute leaves attr null, so reading ConversionCode throws. That and any
            // other failure end in the catch and return "NOT FOUND".
            try
            {
                Enums.PELVAVIOConversionAttribute attr = value.GetAttribute<PELVAVIOConversionAttribute>();
                return attr.ConversionCode;
            }
            catch (Exception ex)
            {
            }

            return "NOT FOUND";
        }

        public static string GetTNTEDIConversion(this Enum value)
        {
            try
            {
                Enums.TNTEDIConversionAttribute attr = value.GetAttribute<TNTEDIConversionAttribute>();
                return attr.ConversionCode;
            }
            catch (Exception ex)
            {
            }

            return "NOT FOUND";
        }

        public static string GetTNTAPIConversion(this Enum value)
        {
            try
            {
                Enums.TNTAPIConversionAttribute attr = value.GetAttribute<TNTAPIConversionAttribute>();
                return attr.ConversionCode;
            }
            catch (Exception ex)
            {
            }

            return "NOT FOUND";
        }
        /// <summary>
        /// Falls back to ToString, normally the member name, when the attribute is missing or the
        /// lookup throws.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            try
            {

                System.ComponentModel.DescriptionAttribute attr = value.GetAttribute<System.ComponentModel.DescriptionAttribute>();
                if (attr == null)
                    return value.ToString();
                else
                    return attr.Description;

            }
            catch (Exception ex)
            {
            }

            return value.ToString();
        }



        public static object ObjectFromXML(string xml, Type t)
        {
            object o = null;

            using (StringReader sr = new StringReader(xml))
            {
                XmlSerializer xs = new XmlSerializer(t);
                o = xs.Deserialize(sr);
            }
            return o;
        }


        /// <summary>
        /// Failures come back as the text "&lt;Error&gt;message&lt;/Error&gt;" rather than as an
        /// exception. This includes a null input, whose GetType call throws inside the try.
        /// </summary>
        public static string ObjectAsXML(this object input)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            try
            {
                using (StringWriter sw = new StringWriter(sb))
                {
                    XmlSerializer x = new XmlSerializer(input.GetType());
                    x.Serialize(sw, input);
                }
            }
            catch (Exception ex)
            {
                return "<Error>" + ex.Message + "</Error>";
            }
            return sb.ToString();
        }

        public static T ForceObjectToTypeUsingSerialization<T>(object o)
        {
            string xml = ObjectAsXML(o);
            string typeFromName = o.GetType().Name;
            string typeToName = typeof (T).Name;
            // Plain text replacement. For example, an object of class Box serializes with root
            // <Box>, which becomes <Crate> for T named Crate. Every other occurrence of "Box" in
            // element names or values changes as well.
            xml = xml.Replace(typeFromName, typeToName);
            return (T)ObjectFromXML(xml, typeof(T));

        }
        
        public static string ObjectAsXML(this object input, System.Type t)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            try
            {
               
                using (StringWriter sw = new StringWriter(sb))
                {
                     XmlSerializer x = new XmlSerializer(t);
                    x.Serialize(sw, input);
                }
            }
            catch (Exception ex)
            {
                return "<Error>" + ex.Message + "</Error>";
            }
            return sb.ToString();
        }

        /// <summary>
        /// Has no await, so it runs synchronously. Unlike ObjectAsXML, it swallows errors and
        /// returns whatever text was written before the failure, possibly an empty string.
        /// </summary>
        public  static async Task<string> ObjectAsXMLAsync(this object input)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            try
            {

                using (StringWriter sw = new StringWriter(sb))
                {
                    XmlSerializer x = new XmlSerializer(input.GetType());
                    x.Serialize(sw, input);
                }
            }
            catch (Exception ex)
            {
            
            }
            return sb.ToString();
        }


        

        private static void CopyClass(object copyFrom, object copyTo, bool copyChildren)
        {
            if (copyFrom == null || copyTo == null) { throw new Exception("Must not specify null parameters"); };
            PropertyInfo[] properties = copyFrom.GetType().GetProperties();


            foreach (PropertyInfo prop in properties.Where(prop => prop.CanRead && prop.CanWrite))
            {

                try
                {
                    // Any property whose type name contains "List", except PackingList types, is
                    // given a new list of the same type holding the same items. A null source list
                    // leaves whatever value the new object's constructor gave it.
                    if (prop.PropertyType.FullName.Contains("List") && !prop.PropertyType.FullName.Contains("PackingList"))
                    {
                        var value = prop.GetValue(copyFrom);
                        if (value != null) prop.SetValue(copyTo, Activator.CreateInstance(prop.PropertyType, value));
                    }
                    else if (prop.PropertyType.IsClass && (prop.PropertyType != typeof(string)))
                    {
                        if (!copyChildren) continue;
                        // The child is built from the declared property type, so a derived value
                        // lands in a base-type instance. Abstract or constructor-less types throw
                        // and are caught below.
                        object o = Activator.CreateInstance(prop.PropertyType);
                        object value = prop.GetValue(copyFrom);
                        // A null source child still leaves a new default instance in the target,
                        // not null.
                        if (value != null) CopyClass(value, o, copyChildren);
                        prop.SetValue(copyTo, o);
                    }
                    else
                    {
                        object value = prop.GetValue(copyFrom);
                        prop.SetValue(copyTo, value);
                    }
                }
                catch (Exception ex)
                {
                    // Debug.Print writes only in DEBUG builds. The loop continues, and the failed
                    // property keeps the target's constructor value.
                    string n = prop.Name;
                    System.Diagnostics.Debug.Print("failed to copy "+ n);
                }

            }

        }
    }
}
