/*
 * Defines the two records the reflection mapper exchanges. ImportValues carries a destination
 * path, raw text and target type for one write. Field describes one importable property found by
 * GetFields, with its path, label, type and flags. Both start with non-null strings and string as
 * the type.
 */
using System;

namespace PriraVik.Desktop.RateValidation.Models
{
    public class ImportValues
    {
        public ImportValues()
        {
            Value = "";
            Destination = "";
            DestinationType = typeof(string);
        }
        public string Value { get; set; }
        public string Destination { get; set; }
        public Type DestinationType { get; set; }
    }
    public class Field
    {
        public Field()
        {
            FieldPath = "";
            Description = "";
            FieldType = typeof(string);
            EnumeratedValue = false;
            KeyValuePairList = false;
            Required = false;
        }
        public string FieldPath { get; set; }
        public string Description { get; set; }
        public Type FieldType { get; set; }
        public bool EnumeratedValue { get; set; }
        public bool KeyValuePairList { get; set; }
        public bool Required { get; set; }
    }
}
