/*
 * Builds a tree that describes an object graph by reflection: each node records a name, a display
 * value and the type it was walked as. Children come from the public properties of that type or,
 * for a class type with no public properties that holds a sequence, from the sequence's items. All
 * the work happens in ParseObjectTree, which every constructor calls once and which recurses by
 * constructing child nodes, so the whole graph is walked eagerly at construction. Strings are
 * stored wrapped in double quotes, DateTime values as yyyyMMdd text, and the listed numeric, bool
 * and enum values as they are; other values leave Value null. An exception raised while reading a
 * property is swallowed, so that property adds no child.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PriraVik.Desktop.TransEdit.Models
{
    public class ObjectNode
    {
        private string _name;
        /// <summary>
        /// Display form set by ParseObjectTree; it stays null for any value none of its cases
        /// match.
        /// </summary>
        private object _value;
        private Type _type;

        /// <summary>
        /// GetType is called on the value, so this overload and the named one below need a non-null
        /// value; the typed overloads let a caller walk the value as a declared type instead.
        /// </summary>
        public ObjectNode(object value)
        {
            ParseObjectTree("root", value, value.GetType());
        }

        public ObjectNode(string name, object value)
        {
            ParseObjectTree(name, value, value.GetType());
        }

        public ObjectNode(object value, Type t)
        {
            ParseObjectTree("root", value, t);
        }

        public ObjectNode(string name, object value, Type t)
        {
            ParseObjectTree(name, value, t);
        }

        public string Name
        {
            get { return _name; }
        }

        public object Value
        {
            get { return _value; }
        }

        public Type Type
        {
            get { return _type; }
        }
        public List<ObjectNode> Children { get; set; }

        private void ParseObjectTree(string name, object value, Type type)
        {
            // A name containing NOW in any letter case skips the whole parse, leaving the node
            // with a null name, value, type and Children list.
            if (!name.ToUpper().Contains("NOW"))
            {
                this.Children = new List<ObjectNode>();
                this._type = type;
                this._name = name;

                // _type already holds the original type, but switching the local type to string
                // makes the property walk below use string's properties for a DateTime node.
                if (value is DateTime)
                {
                    this._value = string.Format("{0:yyyyMMdd}", value);
                    type = typeof(string);
                }

                if (value != null)
                {
                    // When the type is given as object, the string is not quoted and matches no
                    // case below, so Value stays null; the container nodes built further down get
                    // their null Value this way.
                    if (value is string && type != typeof(object))
                    {
                        if (value != null)
                            this._value = "\"" + value.ToString() + "\"";
                    }
                    else if (value is double || value is bool || value is int ||
                            value is float || value is long || value is decimal || value is Enum)
                    {
                        this._value = value;
                    }
                }

                PropertyInfo[] pInfo = type.GetProperties();

                // Only a type without public properties, such as object, has its value enumerated
                // here; e.g. a List<int> of 5 and 7 walked as object yields children "[0]" = 5 and
                // "[1]" = 7, while an array walked as its own type has properties and takes the
                // loop below.
                if (pInfo.Length == 0)
                {
                    if (type.IsClass)
                    {
                        if (value is System.Collections.IEnumerable && !(value is string))
                        {
                            IEnumerable list = value as IEnumerable;
                            if (list != null)
                            {
                                int x = 0;
                                foreach (var item in list)
                                {
                                    // A null item becomes a leaf typed as object.
                                    this.Children.Add(new ObjectNode("[" + x + "]", item, item == null ? typeof(object) : item.GetType()));
                                    x++;
                                }
                            }
                        }
                    }
                }

                foreach (PropertyInfo info in pInfo)
                {
                    // Properties whose declared type is not public are skipped entirely.
                    if (info.PropertyType.IsPublic)
                    {
                        // A string property is a class but neither an array nor generic, so it
                        // takes the single-object branch.
                        if (info.PropertyType.IsClass || info.PropertyType.IsArray || info.PropertyType.IsGenericType)
                        {
                            // Items are named Prop[0], Prop[1] and so on; an item that is itself a
                            // non-string sequence gets one more level, whose items reuse the
                            // property name with the inner index. The container is added only
                            // after the loop, so an exception midway leaves the whole property
                            // out.
                            if (info.PropertyType.IsArray || info.PropertyType.IsGenericType)
                            {
                                try
                                {
                                    object o = info.GetValue(value, null);
                                    IEnumerable objEnum = o as IEnumerable;
                                    // A generic property whose value is not enumerable, such as a
                                    // Nullable<int>, adds nothing here.
                                    if (objEnum != null)
                                    {
                                        // The sequence's ToString text is passed with type object,
                                        // so this node has a null Value and gains children only
                                        // through the explicit adds below.
                                        ObjectNode node = new ObjectNode(info.Name, objEnum.ToString(), typeof(object));
                                        int x = 0;
                                        int y = 0;
                                        foreach (object item in objEnum)
                                        {
                                            if (item is IEnumerable && !(item is string))
                                            {
                                                ObjectNode node2 = new ObjectNode(info.Name + "[" + x + "]", item.ToString(), typeof(object));
                                                IEnumerable objEnum2 = item as IEnumerable;
                                                y = 0;
                                                foreach (object item2 in objEnum2)
                                                {
                                                    node2.Children.Add(new ObjectNode(info.Name + "[" + y + "]", item2, item2.GetType()));
                                                    y++;
                                                }
                                                node.Children.Add(node2);
                                            }
                                            else
                                            {
                                                node.Children.Add(new ObjectNode(info.Name + "[" + x + "]", item, item.GetType()));
                                            }
                                            x++;
                                        }
                                        if (info.Name != "")
                                        {
                                            this.Children.Add(node);
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else
                            {
                                try
                                {
                                    ParameterInfo[] pInfos = info.GetIndexParameters();
                                    if (pInfos.Length == 0) // property is a not an indexer
                                    {
                                        // Swapping a DateTime for its yyyyMMdd string lets getters
                                        // taken from string, after the retyping above, read a
                                        // matching instance; the new value persists for the rest
                                        // of the loop.
                                        if (value is DateTime)
                                        {
                                            value = string.Format("{0:yyyyMMdd}", value);
                                        }
                                        object o = info.GetValue(value, null);
                                        if (o != null)
                                        {
                                            if (info.Name != "")
                                            {
                                                // The child is walked as the declared property type,
                                                // so a property declared as object that holds a list
                                                // is enumerated through the property-less path
                                                // above; null property values add no child.
                                                this.Children.Add(new ObjectNode(info.Name, o, info.PropertyType));
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }

                        }
                        else if (info.PropertyType.IsValueType)
                        {
                            // A node whose value is a string skips its value-type properties, so a
                            // quoted string leaf gets no Length child.
                            if (!(value is string))
                            {
                                try
                                {
                                    ParameterInfo[] pInfos = info.GetIndexParameters();
                                    if (pInfos.Length == 0) // property is a not an indexer
                                    {
                                        if (value is DateTime)
                                        {
                                            value = string.Format("{0:yyyyMMdd}", value);
                                        }
                                        object o = info.GetValue(value);
                                        if (o != null)
                                        {
                                            if (info.Name != "")
                                            {
                                                this.Children.Add(new ObjectNode(info.Name, o, info.PropertyType));
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
