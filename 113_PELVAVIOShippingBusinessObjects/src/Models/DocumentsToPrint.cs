/*
 * An empty class with only a parameterless constructor, so instances carry no data.
 */
using System.Xml.Serialization;
using PriraVik.DataHelper;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    public class DocumentsToPrint
    {
        

        public DocumentsToPrint() { }

    }
}
