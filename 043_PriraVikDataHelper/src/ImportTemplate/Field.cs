/*
 * Holds settings for one field: a path, a description, a type and three flags, all settable, with
 * no checks between them.
 */
using System;

namespace PriraVik.DataHelper.ImportTemplate
{
    public class Field
    {

        public string FieldPath { get; set; }
        public string Description { get; set; }

        public System.Type FieldType { get; set; }
        public bool EnumeratedValue { get; set; }
        public bool KeyValuePairList { get; set; }
        public bool Required { get; set; }

        public Field()
        {
            FieldPath = "";
            Description = "";

            // A new Field counts as string-typed with all flags off until a caller sets them.
            FieldType = typeof(System.String);
            EnumeratedValue = false;
            KeyValuePairList = false;
            Required = false;

        }
    }
}
