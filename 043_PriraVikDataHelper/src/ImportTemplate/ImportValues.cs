/*
 * Pairs a value with a destination and that destination's type; a new instance starts with empty
 * strings and System.String as the type.
 */
using System;

namespace PriraVik.DataHelper.ImportTemplate
{
    public class ImportValues
    {
        public string Value { get; set; }
        public string Destination { get; set; }
        public System.Type DestinationType { get; set; }

        public ImportValues()
        {
            Value = "";
            Destination = "";
            DestinationType = typeof(System.String);
        }
    }
}
