/*
 * Column description holding a name, data type, maximum length and nullability; the parameterless
 * constructor sets Name to an empty string rather than null.
 */
using System;

namespace PriraVik.DatabaseCopy.Business.Models
{
    public class ColumnInfo
    {

        public string Name { get; set; }
        public string DataType { get; set; }
        public int MaximumLength { get; set; }
        public bool Nullable { get; set; }

        public ColumnInfo(string name)
        {
            Name = name;
        }

        public ColumnInfo()
        {
            Name = "";
        }


    }
}
