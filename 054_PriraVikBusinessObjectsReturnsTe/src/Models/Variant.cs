/*
 * One variant attribute as a key and value; the parameterless constructor starts both empty, while
 * the other stores what it is given, null included.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.ReturnsTechnology.Models
{
    public class Variant
    {
        [Description("Attribute Key")]
        public string attributeKey { get; set; }
        [Description("Attribute Value")]
        public string attributeValue { get; set; }
        public Variant()
        {
            attributeKey = "";
            attributeValue = "";
        }
        public Variant(string key, string value)
        {
            attributeKey = key;
            attributeValue = value;
        }
    }
}
