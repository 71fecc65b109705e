/*
 * Builds a tree of named nodes from an object by reflection. Each node records a name, a type and,
 * for leaf values, a display value: strings are wrapped in double quotes, DateTime becomes
 * yyyyMMdd text, and numbers, bools and enums are kept as they are, while other objects get
 * children but no value. Children come from public properties, with array and generic-typed
 * properties expanded item by item to two levels, and from the items of an enumerable class that
 * has no public properties. An exception while reading a property silently drops that property.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    public class ObjectNode
    {
        string _name;
        object _value;
        Type _type;

        /// <summary>
        /// value must not be null here, since its runtime type is read directly; the name/value
        /// overload below handles null.
        /// </summary>
        public ObjectNode(object value)
        {
            ParseObjectTree("root", value, value.GetType());
        }

        /// <summary>
        /// A null value makes a leaf with this name, an empty child list, and no type or value.
        /// </summary>
        public ObjectNode(string name, object value)
        {
            if (value == null)
            {
                this._name = name;
                this.Children = new List<ObjectNode>();

                return;
            }
            

            ParseObjectTree(name, value, value.GetType());
        }

        /// <summary>
        /// The explicit type drives which properties are walked, while value supplies the data;
        /// passing a base type lists only that base type's properties.
        /// </summary>
        public ObjectNode(object value, Type t)
        {
            ParseObjectTree("root", value,t);
        }

        public ObjectNode(string name, object value,Type t)
        {
            ParseObjectTree( name, value,t);
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public object Value
        {
            get
            {
                return _value;
            }
        }

        public Type Type
        {
            get
            {
                return _type;
            }
        }

        public List<ObjectNode> Children { get; set; } 

        private void ParseObjectTree(string name, object value,Type type)
        {
            // The test is case-insensitive and matches anywhere in the name, so "Unknown" or
            // "KnownIds" also stop here. The method then returns before anything is set, leaving
            // Name, Type and Children null on that node.
            if (name.ToUpper().Contains("NOW"))
            {
                //DO NOT DO ANYTHING WITH NOW.  NEVER USE NOW
                return;
            }

            this.Children = new List<ObjectNode>();

            // _type keeps the type as passed, even when a DateTime below switches the local type
            // to string.
            this._type = type;
            
            this._name = name;

            if (value != null)
            {
                if (value is DateTime)
                {
                    // The local type becomes string, so DateTime's own properties are not walked.
                    this._value = string.Format("{0:yyyyMMdd}", value);
                    type = typeof(string);
                }
                // A string passed with typeof(object) stores no value, and object has no
                // properties to walk, so the result is a pure group node. The collection nodes
                // below rely on this.
                if (((value is string) && (type != typeof(object))))
                {
                    if (value != null)
                    {
                        this._value = "\"" + value + "\"";
                    }
                }
                else if ((value is double)|| (value is bool) || (value is int) || (value is float) || (value is long) || (value is decimal))
                {
                    this._value = value;
                }
                else if ((value is Enum))
                {
                    this._value = value;
                }
            }

            // With a null value, each instance property read below throws and is dropped, so such
            // a node ends with no children.
            PropertyInfo[] pis = type.GetProperties();
            
            // Only classes with no public properties reach this branch, because arrays and List<T>
            // expose properties such as Length or Count. Items are named "[0]", "[1]" and so on.
            if (pis.Length == 0 && type.IsClass && value is IEnumerable && !(value is string))
            {
                IEnumerable e = value as IEnumerable;

                if (e != null)
                {
                    int i = 0;

                    foreach (var it in e)
                    {
                        // A null item becomes a named leaf with no type.
                        this.Children.Add(new ObjectNode("[" + i + "]", it));
                        i++;
                    }
                }
            }

            foreach (PropertyInfo pi in pis)
            {
                if (pi.PropertyType.IsPublic)
                {
                    if (pi.PropertyType.IsClass || pi.PropertyType.IsArray ||  pi.PropertyType.IsGenericType)  
                    {
                        // A null or non-enumerable value (a Nullable<T> property, for example)
                        // makes e.ToString() throw, and the catch below leaves the property out.
                        if (pi.PropertyType.IsArray || pi.PropertyType.IsGenericType)
                        {
                            try
                            {
                                IEnumerable e = pi.GetValue(value, null) as IEnumerable;

                                ObjectNode n = new ObjectNode(pi.Name, e.ToString(),typeof(object));

                                if (e != null)
                                {
                                    int i = 0;
                                    int j = 0;

                                    foreach (var it in e)
                                    {
                                        // Strings are not treated as nested collections. Inner
                                        // items reuse the property name with their inner index: a
                                        // Rows property holding [[5, 6]] gives Rows, then Rows[0],
                                        // then children Rows[0] = 5 and Rows[1] = 6.
                                        if (it is IEnumerable && !(it is string))
                                        {
                                           ObjectNode o = new ObjectNode(pi.Name + "[" + i + "]", it.ToString(), typeof(object));

                                           IEnumerable x = it as IEnumerable;
                                           j = 0;
                                           foreach (var i2 in x)
                                           {
                                               // A null inner item throws on GetType, and the catch
                                               // then drops the whole property, including items
                                               // already added.
                                               o.Children.Add(new ObjectNode(pi.Name + "[" + j + "]", i2, i2.GetType()));
                                               j++;
                                           }
                                           n.Children.Add(o);
                                        }
                                        else
                                        {
                                            n.Children.Add(new ObjectNode(pi.Name + "[" + i + "]", it, it.GetType()));
                                        }
                                        i++;

                                    }
                                }

                                if (pi.Name != "")
                                {
                                    this.Children.Add(n);
                                }
                            }
                            catch
                            {
                                  //DONT DO ANYTHING
                            }
                        }
                        else
                        {

                            try
                            {
                                // Indexers need arguments and are skipped.
                                if (pi.GetIndexParameters().Length == 0)
                                {
                                    if (value is DateTime)
                                    {
                                        value = string.Format("{0:yyyyMMdd}", value);
                                    }
                                    
                                    var v = pi.GetValue(value, null);

                                    // Null property values produce no child. The child is built
                                    // with the declared property type, so a value of a derived
                                    // type is walked by its declared type's properties.
                                    if (v != null && pi.Name != "")
                                    {
                                        if (v is string)
                                        {
                                            if (v != null)
                                              this.Children.Add(new ObjectNode(pi.Name, v, pi.PropertyType));
                                        }
                                        else
                                        {
                                            this.Children.Add(new ObjectNode(pi.Name, v, pi.PropertyType));
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                //DONT DO ANYTHING
                            }
                        }
                    }
                    else if (pi.PropertyType.IsValueType && !(value is string))
                    {
                        try
                        {
                            if (pi.GetIndexParameters().Length == 0)
                            {
                                if (value is DateTime)
                                {
                                    value = string.Format("{0:yyyyMMdd}", value);
                                }
                                var v = pi.GetValue(value);

                                if (v != null && pi.Name != "")
                                {
                                    if (v is string)
                                    {
                                        if (v != null)
                                          this.Children.Add(new ObjectNode(pi.Name, v, pi.PropertyType));
                                    }
                                    else
                                    {
                                        this.Children.Add(new ObjectNode(pi.Name, v, pi.PropertyType));
                                    }
                                }
                            }
                        }
                        catch
                        {
                            //DONT DO ANYTHING
                        }
                    }
                }
            }
        }


    }
}
