using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Xml.Serialization;
using PELVAVIO.Shipping.BusinessObjects.Models;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// This static class provides extensions to the serialization and deserialization of XML objects via XMLSerializer, 
    /// this makes it easier to save configuration and debug settings
    /// </summary>
    public static class XMlExtensions
    {
        /// <summary>
        /// this static method will return an xml version of the entire object for saving to configs or other persistent methods requireing string values
        /// </summary>
        /// <returns>returns a string representing the entire object, or empty string if serialization fails or object is null</returns>
        public static String GetXML(this Object o)
        {
            try
            {
                // A null object gives an empty string, but a serialization failure gives an
                // <error> element instead, so callers cannot assume the result is valid XML.
                if (o == null) return "";

                StringBuilder sb = new StringBuilder();

                using (StringWriter sw = new StringWriter(sb))
                {
                    // The serializer is built from the runtime type, so a derived object is
                    // written with its own members.
                    XmlSerializer s = new XmlSerializer(o.GetType());
                    s.Serialize(sw, o);
                }

                // The StringBuilder is read after the writer is disposed; it still holds all the
                // text written.
                return sb.ToString();
            }
            catch(Exception ex)
            {
                // The exception message is placed inside the tags as it is, without escaping.
                return "<error>" + ex.Message + "</error>";
            }
        }


        /// <summary>
        /// This static method will take an XML document and set the object in question from the XML doc passed in
        /// </summary>
        /// <param name="o">The current object to set</param>
        /// <param name="XML">The XML comming from the settings</param>
        public static void SetXML(this Object o, string XML)
        {
            // A null or empty string leaves the object unchanged.
            if (!String.IsNullOrEmpty(XML))
            {
                using (StringReader sr = new StringReader(XML))
                {
                    XmlSerializer s = new XmlSerializer(o.GetType());
                    // Deserialize creates a new object, so its public members are copied onto
                    // the caller's object.
                    CopyMembers(s.Deserialize(sr), o);
                }
            }
        }

        private static void CopyMembers(object source, object target)
        {
            if (source == null) return;
            Type t = target.GetType();
            foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.CanRead && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0)
                    p.SetValue(target, p.GetValue(source, null), null);
            }
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!f.IsInitOnly) f.SetValue(target, f.GetValue(source));
            }
        }

    }
}
