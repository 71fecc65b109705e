/*
 * Parses a XAML string into the object graph it describes. The text is read through an
 * XmlTextReader that rejects DTDs and resolves no external resources, and the reader is then
 * passed to XamlReader.Load.
 */
using System.IO;
using System.Windows.Markup;
using System.Xml;

namespace PriraVik.Desktop.Controls
{
    public static class XAMLHelper
    {
        public static object XMALObjectFromString(string strObject)
        {
            object retVal = null;

            using (var strToParse = new XmlTextReader(new StringReader(strObject)))
            {
                strToParse.DtdProcessing = DtdProcessing.Prohibit;
                strToParse.XmlResolver = null;

                //Read the XAML.
                retVal = XamlReader.Load(strToParse);
            }

            return retVal;
        }
    }
}
