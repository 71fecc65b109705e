/*
 * Describes one call argument by its declared type, an optional name and its value; the
 * two-argument constructor stores an empty name rather than null.
 */
using System;

namespace PriraVik.Desktop.BackupRestore
{
    public class MethodParameter
    {
        public string ParameterName { get; set; }

        public Type ParameterType { get; set; }

        public Object ParameterValue { get; set; }

        public MethodParameter(Type type, string name, object value)
        {
            ParameterName = name;
            ParameterType = type;
            ParameterValue = value;
        }

        public MethodParameter(Type type, object value)
        {
            ParameterName = "";
            ParameterType = type;
            ParameterValue = value;
        }
    }
}
