/*
 * Deep-copies an object by writing it to XML with XmlSerializer and reading it back, so only what
 * XmlSerializer carries survives. Any failure, such as a type it cannot serialize, is swallowed
 * and default(T) is returned, which is null for reference types.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    public static class SerializeClone
    {
        public static T Clone<T>(T input)
        {
            T retval = default(T);

            try
            {
                StringBuilder sb = new StringBuilder();
                using (StringWriter textWriter = new StringWriter(sb))
                {
                    var s = new XmlSerializer(typeof(T));
                    s.Serialize(textWriter, input);
                }

                using (StringReader textReader = new StringReader(sb.ToString()))
                {
                    var s = new XmlSerializer(typeof(T));
                    retval = (T)s.Deserialize(textReader);
                }
            }
            catch (Exception)
            {

            }
            return retval;
        }
    }
}
