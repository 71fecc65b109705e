/*
 * Describes a method to call by name, with an ordered list of typed arguments, a return type,
 * typed field names, a query string, a primary key and a purge flag. Arguments are added through
 * AddParameter and read back in insertion order as parallel arrays of types and values. Field
 * names accumulate separately in an array that is rebuilt on every addition. Without a name passed
 * to the constructor, the method name stays "Get".
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Desktop.BackupRestore
{
    public class MethodParameters
    {
        /// <summary>
        /// A value type pairing a field name with its type; its default has both members null.
        /// </summary>
        public struct Field
        {
            public Type FieldType;
            public string FieldName;
        }

        private string _methodName = "Get";

        private Field[] _fields = new Field[] { };
        public Field[] Fields
        {
            get { return _fields; }
            set { _fields = value; }
        }

        /// <summary>
        /// Copies the array into a list, appends and stores a new array, so each call allocates.
        /// Duplicates are kept, and an array obtained earlier from Fields does not see the
        /// addition.
        /// </summary>
        public void AddFieldName(Field field)
        {
            var retVal = _fields.ToList();

            retVal.Add(field);

            _fields = retVal.ToArray();
        }

        /// <summary>
        /// Shorthand that records the field with type string.
        /// </summary>
        public void AddFieldName(string fieldName)
        {
            AddFieldName(typeof(string), fieldName);
        }

        public void AddFieldName(Type t, string fieldName)
        {
            var retVal = _fields.ToList();

            var fld = new Field();
            fld.FieldType = t;
            fld.FieldName = fieldName;

            retVal.Add(fld);

            _fields = retVal.ToArray();
        }

        /// <summary>
        /// Stays -1 until a caller sets it.
        /// </summary>
        public int PrimaryKeyID = -1;

        /// <summary>
        /// Scans parameters in insertion order and returns the first for which the type comparison
        /// holds, or null when none does or the list is empty.
        /// </summary>
        public MethodParameter FindParameter<T>(T type)
        {
            foreach (var parameter in _Paramaters)
            {
                if (parameter.ParameterType.GetType() == type.GetType())
                {
                    return parameter;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a fresh array on each read, so changing it does not reach the stored list; add
        /// through AddParameter instead.
        /// </summary>
        public MethodParameter[] Parameters
        {
            get { return _Paramaters.ToArray(); }
        }

        /// <summary>
        /// Typed as object rather than Type, so any value can be stored; it defaults to
        /// typeof(int).
        /// </summary>
        private object _returnType = typeof(int);
        public object ReturnType
        {
            get
            {
                return _returnType;
            }
            set
            {
                _returnType = value;
            }
        }

        /// <summary>
        /// Types come out in insertion order, matching GetMethodValues index for index. For
        /// example, after adding (int, 5) then (string, "a"), the types are [int, string] and the
        /// values are [5, "a"].
        /// </summary>
        public Type[] GetMethodTypes
        {
            get
            {
                var retVal = new List<Type>();
                foreach (var parameter in this.Parameters)
                {
                    retVal.Add(parameter.ParameterType);
                }
                return retVal.ToArray();
            }
        }

        public object[] GetMethodValues
        {
            get
            {
                var retVal = new List<object>();
                foreach (var parameter in this.Parameters)
                {
                    retVal.Add(parameter.ParameterValue);
                }
                return retVal.ToArray();
            }
        }

        public string MethodName
        {
            get { return _methodName; }
            set { _methodName = value; }
        }

        public bool ReiterateItems_On_Purge = false;

        private string queryString = "";

        public string QueryString
        {
            get { return queryString; }
            set { queryString = value; }
        }

        /// <summary>
        /// Declared after the members that use it, but field initializers run before any
        /// constructor body, so it is already a list when they run.
        /// </summary>
        private List<MethodParameter> _Paramaters = new List<MethodParameter>();

        /// <summary>
        /// Replaces the default "Get" name; parameters and fields start empty with either
        /// constructor.
        /// </summary>
        public MethodParameters(string methodName)
        {
            _methodName = methodName;
        }

        public MethodParameters()
        {

        }

        public void AddParameter(MethodParameter parameter)
        {
            _Paramaters.Add(parameter);
        }

        public void AddParameter(Type type, object value)
        {
            var parameter = new MethodParameter(type, value);
            _Paramaters.Add(parameter);
        }

        public void AddParameter(Type type, string name, object value)
        {
            var parameter = new MethodParameter(type, name, value);
            _Paramaters.Add(parameter);
        }
    }
}
