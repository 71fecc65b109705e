/*
 * Generates C# source text that takes an object of a known type and assigns placeholder values to
 * its public properties, for a user to edit afterwards. Both GetScript overloads write the outer
 * type check and cast, then call GetString. GetString walks the type's public properties by
 * reflection and appends lines to one shared StringBuilder. For each property it chooses one case:
 * array, a System.Collections type, enum, System value, or other class. It recurses into other
 * classes, and a thread-static set of the types being walked stops endless recursion. A DataTable
 * instead yields one variable per column of a live table value. The result is returned as text
 * only.
 */
namespace PriraVik.Desktop.ScriptService
{
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using PriraVik.Client.Infrastructure.Services;
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// Generates C# script for the use in the Server side and Client side Script Service COmponents
    /// </summary>
    public class ScriptService : IGenerateCSharpScript
    {
        /// <summary>
        /// Per-thread set of the class types whose walk is in progress. It has no initializer, so
        /// each thread starts with null and GetString creates the set on first use.
        /// </summary>
        [ThreadStatic]
        private static HashSet<Type> typesInProgress;
      
        /// <summary>
        /// Recursive script generation function.
        /// </summary>
        /// <param name="t"></param>
        /// <param name="sb"></param>
        /// <param name="outputObject"></param>
        /// <param name="value"></param>
        private void GetString(Type t, ref System.Text.StringBuilder sb, string outputObject, object value = null)
        {
            #region DataTable
            // Tested before the null check and before reflection. A DataTable type always ends
            // here: it gets column lines when a table value is passed, and nothing when it is not.
            if (t == typeof(System.Data.DataTable))
            {
                if (value != null && value is DataTable)
                {
                    var table = (DataTable)value;
                    // Declared once ahead of the column lines, so every generated column variable
                    // reads from the same row index, which the user can change.
                    sb.Append("int currentRow=0;").Append(Environment.NewLine);
                    foreach (DataColumn column in table.Columns)
                    {
                        // The variable name drops spaces, the ⇒ character and any other character
                        // not allowed in a name, but the indexer
                        // keeps the real column name: column "Unit Price" on obj gives var
                        // colUnitPrice = obj.Rows[currentRow]["Unit Price"];. Column names that
                        // differ only in those characters give the same variable name.
                        sb.Append("var col").Append(Regex.Replace(column.ColumnName.Replace(" ", "").Replace("⇒","").Trim(), @"[^\w]", "")).Append(" = ").Append(outputObject).Append(".Rows[currentRow]").Append("[\"").Append(column.ColumnName).Append("\"];").Append(Environment.NewLine);
                    }
                }
                // Returning here keeps reflection from walking DataTable's own public properties,
                // such as Rows and Columns.
                return;
            }
            #endregion

            if (t == null)
            {
                return;
            }

            string splitter = " ▷ ";

            // GetProperties returns only public properties, so non-public state is never touched
            // by the generated script.
            PropertyInfo[] properties = t.GetProperties(); // using reflection
            foreach (PropertyInfo property in properties)
            {
                string fullName = (property.PropertyType.FullName);
                // Builds the access path used in the generated code, for example "obj" plus
                // property Price gives "obj.Price".
                string myObject = outputObject + "." + property.Name;
                // A caller path that starts with a dot loses it here. For ".a" and property P,
                // ".a.P" becomes "a.P". The recursive call passes the unstripped path, so the
                // strip happens again at each level.
                if (outputObject.StartsWith("."))
                {
                    myObject = myObject.Substring(1);
                }
                // Cleared only by a Description of "NOTIMPORTABLE". It gates the System value case
                // and the class case, but arrays, collections and enums are written regardless.
                bool canRead = true;
                object[] atts = property.GetCustomAttributes(false);

                // Defaults to the property name and is replaced by any other Description text. It
                // shows up only in the trailing comments of System value lines and class init
                // headers.
                string propertyDescription = property.Name;
                foreach (object att in atts)
                {
                    if (att != null)
                    {
                        string attType = att.ToString().ToUpper();
                    }
                    if (att is DescriptionAttribute)
                    {
                        if (((DescriptionAttribute)att).Description == "NOTIMPORTABLE")
                        {
                            canRead = false;
                        }
                        else
                        {
                            propertyDescription = ((DescriptionAttribute)att).Description;
                        }
                    }
                }
                // Every array type has System.Array as its base, so any array property lands here,
                // whatever its element type.
                if (property.PropertyType.BaseType == typeof(System.Array))
                {
                    sb.Append(System.Environment.NewLine);
                    sb.Append("// ---- init array --").Append(System.Environment.NewLine);
                    sb.Append(" if (" + myObject + " == null)").Append(System.Environment.NewLine).Append("{").Append(System.Environment.NewLine);
                    // The array type's text has "[]" replaced with "[0]", so an int[] property
                    // Codes gives "obj.Codes = new System.Int32[0];" inside a null check.
                    sb.Append("  ").Append(myObject).Append(" = new ").Append(property.PropertyType.ToString().Replace("[]", "[0]")).Append(";").Append(System.Environment.NewLine);
                    sb.Append("}").Append(System.Environment.NewLine);
                }
                else if (fullName.StartsWith("System.Collections"))
                {
                    // Any type named under System.Collections lands here, generic or not, and gets
                    // a parameterless new only when null, or a comment when the type is an interface.
                    sb.Append(System.Environment.NewLine).Append(System.Environment.NewLine).Append("// ---- init collection -----").Append(Environment.NewLine);
                    // Tested on the full name, which for a generic type also contains its type
                    // arguments, so a List of KeyValuePair items gets this note too.
                    if (property.PropertyType.FullName.Contains("KeyValuePair"))
                    {
                        sb.Append("// For collections of Key Value Pairs please contact the developer.").Append(Environment.NewLine);
                    }
                    sb.Append(" if (" + myObject + " == null)").Append(System.Environment.NewLine).Append("{").Append(System.Environment.NewLine);

                    // Stays empty if building the name fails, so the generated line then reads
                    // "new ();" or an interface comment with no type name.
                    string sType = "";
                    try
                    {
                        sType = property.PropertyType.ToString();
                        // Turns the reflection name into C# generic syntax.
                        // "System.Collections.Generic.Dictionary`2[System.String,System.Int32]"
                        // becomes "Dictionary<System.String,System.Int32>", and a List of strings
                        // becomes "List<System.String>".
                        sType = sType.Replace("`1[", "<");
                        sType = sType.Replace("`2[", "<");
                        sType = sType.Replace("`3[", "<");
                        sType = sType.Replace("System.Collections.Generic.", "");
                        sType = sType.Replace("]", ">");
                    }
                    catch (Exception)
                    {
                        // The error text goes straight into the generated script, with no newline,
                        // so the failure is visible to whoever reads it.
                        sb.Append("Error: failure building out type: " + property.PropertyType.ToString());
                    }
                    // An interface cannot be created with new, so only a comment naming the type
                    // goes out inside the null check.
                    if (property.PropertyType.IsInterface)
                    {
                        sb.Append("  // ").Append(myObject).Append(" is an interface type ").Append(sType).Append("; assign a concrete collection.").Append(System.Environment.NewLine);
                    }
                    else
                    {
                        sb.Append("  ").Append(myObject).Append(" = new ").Append(sType).Append("();").Append(System.Environment.NewLine);
                    }
                    sb.Append("}").Append(Environment.NewLine);
                }
                else if (property.PropertyType.IsEnum && property.PropertyType.IsPublic)
                {
                    // create at enum
                    sb.Append("//------------ Enumerated Option --------------------- ").Append(System.Environment.NewLine);
                    // Empty for the first enum value and set to a comment prefix after it. As a
                    // result, only the first value becomes a live assignment and the rest follow
                    // as commented-out options.
                    string of = "";
                    foreach (var s in Enum.GetValues(property.PropertyType))
                    {
                        // For enum Ns.Shade with values Red and Green on obj.Tone, this writes
                        // "obj.Tone=Ns.Shade.Red;" and then "     // Option:
                        // obj.Tone=Ns.Shade.Green;". An enum with no values writes only the two
                        // marker lines.
                        sb.Append(of).Append(myObject + "=").Append(property.PropertyType.FullName).Append(".").Append(s.ToString()).Append(";\t").Append(Environment.NewLine);
                        of = "     // Option:   ";
                    }
                    sb.Append("//--------------------------------------------------- ").Append(System.Environment.NewLine);
                }
                else if ((fullName.StartsWith("System.") || fullName.StartsWith("System.Nullable")) && property.PropertyType.IsPublic)
                {
                    // all the other properties
                    if (property.PropertyType.IsPublic)
                    {
                        string nullable = "";
                        // The tag appears only in the trailing comment. The assigned placeholder
                        // is the same as for the plain type.
                        if (fullName.StartsWith("System.Nullable"))
                        {
                            nullable = "Nullable!";
                        }

                        // A nullable's full name wraps its argument, for example
                        // "System.Nullable`1[[System.Int32, ...]]". After this replace it starts
                        // with "System.Int32", so the StartsWith checks below match the inner
                        // type.
                        fullName = fullName.Replace("System.Nullable`1[[", "");
                        // if it has a setter, then get a new instance
                        MethodInfo method = property.GetSetMethod();
                        // GetSetMethod with no arguments returns only a public setter, or null. A
                        // read-only or privately set property therefore gets no line.
                        if (method != null && !method.IsPrivate)
                        {
                            if (canRead)
                            {
                                // Each check compares a prefix and then continues to the next
                                // property, so at most one placeholder line is written per
                                // property. "System.UInt32" does not start with "System.Int32", so
                                // the signed and unsigned checks stay apart.
                                if (fullName.StartsWith("System.Boolean"))
                                {
                                    sb.Append(myObject + " = false;").Append("\t").Append("//bool value   ").Append(nullable).Append("  System.Boolean").Append("  ( ").Append(propertyDescription + ") ").Append(System.Environment.NewLine);
                                    continue;
                                }

                                if (fullName.StartsWith("System.Byte"))
                                {
                                    sb.Append(myObject + " =  new byte();").Append("\t").Append("//byte value   ").Append(nullable).Append("  System.Byte").Append("  ( ").Append(propertyDescription + ") ").Append(System.Environment.NewLine);
                                    continue;
                                }

                                if (fullName.StartsWith("System.SByte"))
                                {
                                    sb.Append(myObject + " =  new sbyte();").Append("\t").Append("//byte value   ").Append(nullable).Append("  System.SByte").Append("  ( ").Append(propertyDescription + ") ").Append(System.Environment.NewLine);
                                    continue;
                                }
               
                                if (fullName.StartsWith("System.Char"))
                                {
                                    sb.Append(myObject + " =  ' ';").Append("\t").Append("//char value   ").Append(nullable).Append("  System.Char").Append("  ( ").Append(propertyDescription + ") ").Append(System.Environment.NewLine);
                                    continue;
                                }
                                
                                if (fullName.StartsWith("System.Decimal"))
                                {
                                    sb.Append(myObject + " =  0.0M;").Append("\t").Append("//decimal value   ").Append(nullable).Append("  System.Decimal").Append("  ( ").Append(propertyDescription + ") ").Append(System.Environment.NewLine);
                                    continue;
                                }
                                if (fullName.StartsWith("System.DateTime"))
                                {
                                    // Assigns the time at which the generated script runs, not a
                                    // fixed value.
                                    sb.Append(myObject + " =  DateTime.Now;").Append("\t").Append("//date value   ").Append(nullable).Append("  System.DateTime").Append("  ( ").Append(propertyDescription + ") ").Append(System.Environment.NewLine);
                                    continue;
                                }
                                if (fullName.StartsWith("System.Double"))
                                {
                                    sb.Append(myObject + " =  0;").Append("\t").Append("//double value   ").Append(nullable).Append("  System.Double").Append("  ( ").Append(propertyDescription + ") ").Append(System.Environment.NewLine);
                                    continue;
                                }
                                if (fullName.StartsWith("System.Single"))
                                {
                                    sb.Append(myObject + " =  0;").Append("\t").Append("//float value   ").Append(nullable).Append("  System.Single").Append("  ( ").Append(propertyDescription + ") ").Append(System.Environment.NewLine);
                                    continue;
                                }
                                if (fullName.StartsWith("System.Int32"))
                                {
                                    sb.Append(myObject + " =  0;").Append("\t").Append("//int value   ").Append(nullable).Append("  System.Int32").Append("  ( ").Append(propertyDescription + ") ").Append(System.Environment.NewLine);
                                    continue;
                                }
                                if (fullName.StartsWith("System.UInt32"))
                                {
                                    sb.Append(myObject + " =  0;").Append("\t").Append("//uint value   ").Append(nullable).Append("  System.UInt32").Append("  ( ").Append(propertyDescription + ") ").Append(System.Environment.NewLine);
                                    continue;
                                }
                                if (fullName.StartsWith("System.Int64"))
                                {
                                    sb.Append(myObject + " =  0;").Append("\t").Append("//long value   ").Append(nullable).Append("  System.Int64").Append("  ( ").Append(propertyDescription + ") ").Append(System.Environment.NewLine);
                                    continue;
                                }
                                if (fullName.StartsWith("System.UInt64"))
                                {
                                    sb.Append(myObject + " =  0;").Append("\t").Append("//ulong value   ").Append(nullable).Append("  System.UInt64").Append("  ( ").Append(propertyDescription + ") ").Append(System.Environment.NewLine);
                                    continue;
                                }
                                // System.Object gets null and no Nullable tag, since it is a
                                // reference type with no placeholder value to give.
                                if (fullName.StartsWith("System.Object"))
                                {
                                    sb.Append(myObject + " =  null;").Append("\t").Append("//unknown object System.Object").Append("  ( ").Append(propertyDescription + ") ").Append(System.Environment.NewLine);
                                    continue;
                                }
                                if (fullName.StartsWith("System.Int16"))
                                {
                                    sb.Append(myObject + " =  0;").Append("\t").Append("//short value   ").Append(nullable).Append("  System.Int16").Append("  ( ").Append(propertyDescription + ") ").Append(System.Environment.NewLine);
                                    continue;
                                }
                                if (fullName.StartsWith("System.UInt16"))
                                {
                                    sb.Append(myObject + " =  0;").Append("\t").Append("//ushort value   ").Append(nullable).Append("  System.UInt16").Append("  ( ").Append(propertyDescription + ") ").Append(System.Environment.NewLine);
                                    continue;
                                }
                                // Strings get an empty literal rather than null.
                                if (fullName.StartsWith("System.String"))
                                {
                                    sb.Append(myObject + " =  \"\";").Append("\t").Append("//string value   ").Append(nullable).Append("  System.String").Append("  ( ").Append(propertyDescription + ") ").Append(System.Environment.NewLine);
                                    continue;
                                }
                            }
                        }
                    }
                }
                else if (property.PropertyType.IsClass)
                {
                    // Only classes outside the System namespace reach here, nested classes
                    // included. A null member is created with a parameterless new, then the same
                    // walk runs on its type unless that type is already being walked.
                    if (canRead)
                    {
                        if (outputObject.Trim().ToLower().Contains("packages"))
                        {
                            splitter = splitter ?? "";
                        }
                        sb.Append(System.Environment.NewLine).Append(System.Environment.NewLine);
                        sb.Append("//--------------------------------------------------------").Append(System.Environment.NewLine);
                        sb.Append("//  Class Init:  ").Append(propertyDescription).Append(System.Environment.NewLine);
                        sb.Append("//--------------------------------------------------------").Append(System.Environment.NewLine);
                        sb.Append(" if (" + myObject + " == null)").Append(System.Environment.NewLine);
                        sb.Append("{").Append(System.Environment.NewLine).Append("  ");
                        // Nested class names use "+" in reflection. Replacing it with "." gives C#
                        // syntax, so Ns.Outer+Addr gives "obj.Home = new Ns.Outer.Addr();". A
                        // parameterless constructor is assumed.
                        sb.Append(myObject + " = new " + property.PropertyType.ToString().Replace("+", ".") + "();").Append(System.Environment.NewLine);
                        sb.Append("}").Append(System.Environment.NewLine);
                        // Built from the unstripped caller path. Any leading dot is removed by the
                        // recursive call itself.
                        string combinedOutputProperty = outputObject + "." + property.Name;
                        // Created lazily because the field is thread-static and has no
                        // initializer, so each thread sees null until it gets here.
                        if (typesInProgress == null)
                        {
                            typesInProgress = new HashSet<Type>();
                        }
                        // Add returns false when the type is already being walked. For class Node
                        // with a Node property Next, starting from obj: obj.Next is walked,
                        // obj.Next.Next gets only its init block, and the walk stops there. The
                        // top-level type is never added, so it is walked once more at the first
                        // nesting level.
                        if (typesInProgress.Add(property.PropertyType))
                        {
                            try
                            {
                                GetString(property.PropertyType, ref sb, combinedOutputProperty);
                            }
                            finally
                            {
                                // Removing the type in finally, even if recursion throws, lets
                                // sibling properties of the same type be walked in turn. It also
                                // keeps the thread's set from holding stale entries between calls.
                                typesInProgress.Remove(property.PropertyType);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the C# equivalent script to instance a class with values. All Types in the clas are
        /// properly initilized. The output will include the class inititilzations and object methods.
        /// For the object to be instanced properly all properties must include public getters and setters, 
        /// all properties =must also include the getter and setter method, to the object. Without the instance
        /// method the concrete object cannot be serialized, or deserialized at execution run time.
        /// </summary>
        /// <param name="t">The type of the object for which the script is to be generated for.</param>
        /// <returns></returns>
        public string GetScript(Type t)
        {
            // One builder is passed by ref through the whole recursive walk, so every level
            // appends to the same text.
            StringBuilder sb = new StringBuilder();
            // "obj" is the variable the wrapper below declares, so every generated line refers to
            // it.
            GetString(t, ref sb, "obj");
            // The wrapper compares exact types with ==, so an object of a derived type skips the
            // body. For a nested type Ns.Outer+Item, both the typeof and the cast use
            // "Ns.Outer.Item".
            string script = "void SomeMethodTakingSaidObject(object o) " + Environment.NewLine + "{" + Environment.NewLine + 
                            Environment.NewLine +
                            "if (o != null && o.GetType() == typeof(" + t.FullName.Replace("+", ".") + "))" + Environment.NewLine + "{" + Environment.NewLine + 
                            Environment.NewLine +
                            "var obj = (" + t.FullName.Replace("+", ".") + ")o;" + Environment.NewLine +
                            sb.ToString() + Environment.NewLine + Environment.NewLine +
                            "} // end of if not null and type match" + Environment.NewLine + Environment.NewLine + Environment.NewLine +
                            "} // end of test method" + Environment.NewLine;
            return script;
        }



        /// <summary>
        /// Gets the C# equivalent script to instance a class with values. All Types in the clas are
        /// properly initilized. The output will include the class inititilzations and object methods.
        /// For the object to be instanced properly all properties must include public getters and setters, 
        /// all properties =must also include the getter and setter method, to the object. Without the instance
        /// method the concrete object cannot be serialized, or deserialized at execution run time.
        /// </summary>
        /// <param name="items">The output items for which the script is to be generated for.</param>
        /// <returns></returns>
        public string GetScript(List<ScriptOutputItem> items)
        {
            // The blocks of all items go into one builder one after another. An empty list returns
            // an empty string.
            var sb = new StringBuilder();
            foreach (var item in items)
            {
                // This note only adds a header. The column lines come from GetString, and only
                // when item.Value holds a DataTable.
                if (item.type == typeof(DataTable))
                {
                    sb.Append("//-------------------------------------------------------------").Append(Environment.NewLine);
                    sb.Append("//   How to access your DataTable  ").Append(Environment.NewLine);
                    sb.Append("//   Always check column value for NULL before accessing").Append(Environment.NewLine);
                    sb.Append("//   Always check row count before accessing a row ex. if(Table.Rows.Count > currentRow)").Append(Environment.NewLine);
                    sb.Append("//-------------------------------------------------------------").Append(Environment.NewLine);

                }
                // The generated check uses the caller's input variable name and exact type
                // equality, for example "if (input != null && input.GetType() ==
                // typeof(Ns.Order))".
                sb.Append("if (").Append(item.InputObjectName).Append(" != null && ").Append(item.InputObjectName).Append(".GetType() ==  typeof(").Append(item.type.FullName.Replace("+", ".")).Append(")").Append(")").Append(Environment.NewLine);
                sb.Append("{").Append(Environment.NewLine).Append(Environment.NewLine);
                // The cast result takes the item's output name, which the walk below then uses as
                // the root of every property path.
                sb.Append("var ").Append(item.OutputObjectName).Append(" = (").Append(item.type.FullName.Replace("+", ".")).Append(")").Append(item.InputObjectName).Append(";").Append(Environment.NewLine);
                // Value matters only for DataTable items. For other types it is ignored, and the
                // walk uses reflection on the type alone.
                GetString(item.type, ref sb, item.OutputObjectName, item.Value);
                sb.Append("}").Append(Environment.NewLine).Append(Environment.NewLine).Append(Environment.NewLine);
            }

            // The text has no method wrapper, unlike the single-type overload, so the caller must
            // place it where the input variables exist.
            return sb.ToString();
        }
    }
}
