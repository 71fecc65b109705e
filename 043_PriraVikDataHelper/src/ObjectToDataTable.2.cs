/*
 * Flattens objects into string cells for DataTables and resolves mapped column values for import
 * translation. GetValues walks an object's public properties recursively and emits ObjectValue
 * entries. Each entry's Path becomes a column name and its Description a readable label.
 * ObjectToTable and ObjectsToTable turn those entries into columns and rows. GetValue picks one
 * output value from an object or DataRow according to the mapping's column type, sharing the
 * two-decimal formatting in formatValue. A thread-static ancestor list keeps the recursion from
 * looping on reference cycles.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.ComponentModel;
using System.Linq;
using PriraVik.DataHelper.Translation;
using PriraVik.DataHelper.ImportTemplate;

namespace PriraVik.DataHelper
{
    public static class ObjectToDataTable
    {
        /// <summary>
        /// One flattened property. Path is a dot-joined property chain used as the column name,
        /// Description is a label chain joined with Arrow, and Value is the text form.
        /// </summary>
        public class ObjectValue
        {
            public string Value { get; set; }
            public string Description { get; set; }
            public string Path { get; set; }
            /// <summary>
            /// All fields start as empty strings, so an entry that a branch never fills still reads
            /// as empty text.
            /// </summary>
            public ObjectValue()
            {
                this.Value = "";
                this.Description = "";
                this.Path = "";
            }
        }
        /// <summary>
        /// Turns an Object into a Datatable with one Row in the table
        /// </summary>
        /// <param name="o">Object to parse into the table.  Actual Value of the Object, not the type.</param>
        /// <returns></returns>
        public static DataTable ObjectToTable(object o)
        {
            if (o is System.Collections.ICollection) //If it is a collection we can't handle it since we don't know the type, could be to dynamic type to guess.
            {
                throw new Exception("To export a collection of items use ObjectsToTable<T>");
            }

            DataTable table = new DataTable(o.GetType().Name);

            List<ObjectValue> Values = new List<ObjectValue>();

            // GetValues fills Values in property order, and columns and cells are then added from
            // that same list in the same order, so cell i lines up with column i.
            GetValues(ref o, "", ref Values);

            List<string> stringValues = new List<string>();

            foreach (ObjectValue value in Values)
            {
                string columnName = value.Path;
                // A repeated path gets the first free numeric suffix: if "Name" and "Name1"
                // already exist, the next column becomes "Name2".
                if (table.Columns.Contains(value.Path))
                {
                    int i = 1;
                    while (table.Columns.Contains(columnName + i.ToString()))
                    {
                        i++;
                    }
                    table.Columns.Add(columnName + i.ToString());
                }
                else
                {
                    table.Columns.Add(value.Path);
                }

                stringValues.Add(value.Value);
            }

            table.Rows.Add(stringValues.ToArray());

            return table;
        }
        /// <summary>
        /// Turns a List of Objects into a Datatable, will build the table of the top most type in the list, make sure all items in the list are of the same or derived from the top most type.
        /// </summary>
        /// <param name="objects">List of Objects, objects must derive from the type.</param>
        /// <param name="objectType">Type that all objects must derive from and will also define all of the columns in the table.</param>
        /// <returns></returns>
        public static DataTable ObjectsToTable(List<object> objects, Type objectType)
        {
            // The columns come from the first item if it is not null. If the list is null, empty
            // or starts with null, they come from a new instance of objectType, which then needs a
            // parameterless constructor. Properties found only on later, derived items get no
            // column.
            object o = (objects != null && objects.Count > 0 && objects[0] != null) ? objects[0] : Activator.CreateInstance(objectType);

            if (objects != null && objects.Count > 0 && objects[0] != null)
            {
                o = objects[0];
            }

            List<ObjectValue> Values = new List<ObjectValue>();
            DataTable table = new DataTable(o.GetType().Name);


            GetValues(ref o, "", ref Values);
            foreach (ObjectValue value in Values)
            {
                string columnName = value.Path;
                if (table.Columns.Contains(value.Path))
                {
                    int i = 1;
                    while (table.Columns.Contains(columnName + i.ToString()))
                    {
                        i++;
                    }
                    table.Columns.Add(columnName + i.ToString());
                }
                else
                {
                    table.Columns.Add(value.Path);
                }
            }

            if (objects != null)
            {
                foreach (object o2 in objects)
                {
                    // Values is reused for every object; a null item leaves it empty and gives a
                    // row of empty strings.
                    Values.Clear();
                    object obj = o2;
                    if (obj != null)
                    {
                        GetValues(ref obj, "", ref Values);
                    }

                    List<string> stringValues = new List<string>();

                    foreach (DataColumn column in table.Columns)
                    {
                        // Cells are matched to columns by path, not by position, so items that
                        // flatten differently from the first still land in the right columns. A
                        // column with no matching path gets "", and when several entries share a
                        // path, the first one's value is used.
                        if (Values.Count(k => k.Path == column.ColumnName) < 1)
                        {
                            stringValues.Add("");
                        }
                        else
                        {
                            stringValues.Add(Values.First(k => k.Path == column.ColumnName).Value);
                        }
                    }
                    table.Rows.Add(stringValues.ToArray());
                }
            }

            return table;
        }

        /// <summary>
        /// Produces one mapped output value for o, which is read by column name if it is a DataRow
        /// and through ObjectsToFields.GetField otherwise. ColumnType picks the branch: a fixed
        /// default, a logic item, a concatenation, or a single source column passed through the
        /// mapped column's manipulations.
        /// </summary>
        public static object GetValue(ref object o, TranslationMapping column, List<CustomTranslation> translations, List<SavedTranslation> savedTranslations)
        {
            // A null translations argument becomes an empty list so downstream calls always get a
            // list; savedTranslations is passed on as given.
            if (translations == null)
            {
                translations = new List<CustomTranslation>();
            }
            if (column.ColumnType == TranslationMappingType.Default)
            {
                return column.DefaultValue;
            }
            else if (column.ColumnType == TranslationMappingType.Logic)
            {
                // An absent or unpopulated logic item yields "" without evaluating anything.
                if (column.LogicItem == null || !column.LogicItem.Populated)
                {
                    return "";
                }
                else
                {
                    return column.LogicItem.Evaluate(o, translations, savedTranslations);
                }
            }
            else if(column.ColumnType == TranslationMappingType.Concatenation)
            {
                string value = "";
                foreach(ConcatenationItem item in column.ConcatenatedColumns.Items)
                {
                    // Literal pieces are appended as they are, except empty text, which becomes
                    // one space; pieces "A", "" and "B" join to "A B".
                    if(item.ItemType == ConcatendatedItemType.String)
                    {
                        string s = item.TextValue;
                        if(s.Length == 0)
                        {
                            s = " ";
                        }
                        value += s;
                        continue;
                    }
                    else if(item.ItemType == ConcatendatedItemType.ColumnValue)
                    {
                        // A column piece adds nothing if its source name is blank or its value is
                        // null. Any other value goes through that piece's own manipulations before
                        // it is appended.
                        if (item.ColumnValue.SourceColumnName == null || item.ColumnValue.SourceColumnName.Trim() == "")
                        {
                            continue;
                        }
                        object v = null;
                        if (o is DataRow)
                        {
                            v = ((DataRow)o)[item.ColumnValue.SourceColumnName];
                        }
                        else
                        {
                            v = ObjectsToFields.GetField(item.ColumnValue.SourceColumnName, o);
                        }
                        if (v != null)
                        {
                            value += item.ColumnValue.Manipulations.Apply(v, translations, savedTranslations);
                        }
                        continue;
                    }
                }
                // The optional translation works on the whole joined string, after every piece has
                // been added.
                if(column.ConcatenatedColumns.Translation != null)
                {
                    return column.ConcatenatedColumns.Translation.Apply(value, translations, savedTranslations);

                }
                else
                {
                    return value;
                }
            }
            else
            {
                object value = null;
                if (o is DataRow)
                {
                    // From a DataRow a database null comes back as DBNull, not null, so it passes
                    // the null check below and still reaches the manipulations.
                    value = ((DataRow)o)[column.SourceColumnName];
                }
                else
                {
                    value = ObjectsToFields.GetField(column.SourceColumnName, o);
                }
                if (value != null)
                {
                    // For DateTime values, every DateFormat manipulation on the mapped column has
                    // its InputFormat cleared and stored back. This changes the shared mapping
                    // object, so the cleared format stays for later calls.
                    if(value is DateTime)
                    {
                        foreach (TranslationItem item in column.MappedColumn.Manipulations.TranslationItems)
                        {
                            if (item.ManipulationType == Manipulations.DateFormat)
                            {
                                DateTranslationMapping map = (DateTranslationMapping)item.GetObject();
                                map.InputFormat = "";
                                item.SetObject(map);
                            }
                        }
                    }

                    // Any failure in this formatting block is swallowed, and the unformatted value
                    // goes on to the manipulations.
                    try
                    {
                        // Numbers become two-decimal strings unless the mapped source column name
                        // contains weight, length, width or height in any case. For example,
                        // 3.14159 becomes "3.14" under "Price" but stays 3.14159 under
                        // "ItemWeight".
                        if (value is double || value is double? || value is float || value is float? || value is decimal || value is decimal?)
                        {
                            bool format = true;
                            if (column.MappedColumn != null && column.MappedColumn.SourceColumnName != null)
                            {
                                if(column.MappedColumn.SourceColumnName.ToLower().Contains("weight") || column.MappedColumn.SourceColumnName.ToLower().Contains("length") || column.MappedColumn.SourceColumnName.ToLower().Contains("width") || column.MappedColumn.SourceColumnName.ToLower().Contains("height"))
                                {
                                    format = false;
                                }
                            }
                            if (format)
                            {
                                value = formatValue(value);
                            }
                        }
                    }
                    catch(Exception)
                    {

                    }
                    return column.MappedColumn.Manipulations.Apply(value, translations, savedTranslations);
                }
                // A null source value yields "" without running the manipulations.
                return "";
            }
        }

        /// <summary>
        /// Formats decimal, double and float with "0.00", rounding to two places: 2 gives "2.00"
        /// and 3.14159 gives "3.14". A format string uses the current culture, so the separator may
        /// be a comma. Other types, and any formatting failure, fall back to ToString.
        /// </summary>
        private static string formatValue(object o)
        {
            if (o == null)
            {
                return "";
            }
            try
            {
                if (o is decimal)
                {
                    decimal d = (decimal)o;
                    return d.ToString("0.00");
                }
                else if (o is decimal?)
                {
                    decimal? d = (decimal?)o;
                    if (d.HasValue)
                    {
                        return d.Value.ToString("0.00");
                    }
                    else
                    {
                        return "0.00";
                    }
                }
                else if (o is double)
                {
                    double d = (double)o;
                    return d.ToString("0.00");
                }
                else if (o is double?)
                {
                    double? d = (double?)o;
                    if (d.HasValue)
                    {
                        return d.Value.ToString("0.00");
                    }
                    else
                    {
                        return "0.00";
                    }
                }
                else if (o is float)
                {
                    float d = (float)o;
                    return d.ToString("0.00");
                }
                else if (o is float?)
                {
                    float? d = (float?)o;
                    if (d.HasValue)
                    {
                        return d.Value.ToString("0.00");
                    }
                    else
                    {
                        return "0.00";
                    }
                }
            }
            catch(Exception)
            {}
            return o.ToString();
        }
        /// <summary>
        /// Separator placed between a parent label and a child label in ObjectValue.Description.
        /// </summary>
        public const string Arrow = " ▷ ";
        /// <summary>
        /// Objects currently being descended into on this thread, innermost last. Being
        /// ThreadStatic keeps concurrent walks apart. A ThreadStatic initializer would run on only
        /// one thread, so the field starts null and is created on first use.
        /// </summary>
        [ThreadStatic]
        private static List<object> ancestors;
        /// <summary>
        /// Appends one ObjectValue per importable simple property of o and recurses into
        /// class-typed properties. item is the name of the property o came from and pathStart is
        /// the path above it, so a City on an Address on a Customer gets Path
        /// "Customer.Address.City". DescriptionStart carries the parent label chain.
        /// </summary>
        public static void GetValues(ref object o, string item, ref List<ObjectValue> values, string DescriptionStart = "", string pathStart = "")
        {
            if (o == null)
            {
                o = "";
            }
            if (values == null)
            {
                values = new List<ObjectValue>();
            }
            Type t = o.GetType();
            PropertyInfo[] infos = t.GetProperties();

            foreach (PropertyInfo info in infos)
			{
                // A string-keyed dictionary gives one entry per key: path "Prop.Key", or
                // "item.Prop.Key" below the top level, the value's text, and the property name as
                // description. For example, Extra = {"Color": "Red"} gives path "Extra.Color" and
                // value "Red". pathStart and NOTIMPORTABLE are not applied here, and a read error,
                // including a null dictionary, is swallowed.
                if(info.PropertyType.FullName.StartsWith("System.Collections.Generic.Dictionary`2[[System.String,"))
                {
                    try
                    {
                        foreach (System.Collections.DictionaryEntry kvp in (System.Collections.IDictionary)t.GetProperty(info.Name).GetValue(o, null))
                        {
                            ObjectValue val = new ObjectValue();
                            if (item == null || item.Trim() == "")
                            {
                                val.Path = info.Name;
                            }
                            else
                            {
                                val.Path = item + "." + info.Name;
                            }
                            val.Path = val.Path + "." + kvp.Key;
                            val.Value = kvp.Value == null ? "" : kvp.Value.ToString();
                            val.Description = info.Name;
                            values.Add(val);
                        }
                    }
                    catch(Exception ex){ string m = ex.Message;}
                    continue;
                }
                else if (info.PropertyType.FullName.Contains("KeyValuePair"))
                {
                    // Any type whose name mentions KeyValuePair is read as
                    // List<KeyValuePair<string,string>>. Other shapes fail the cast and are
                    // skipped by the catch. These entries keep an empty Description.
                    try
                    {
                        foreach (KeyValuePair<string, string> kvp in (List<KeyValuePair<string, string>>)t.GetProperty(info.Name).GetValue(o, null))
                        {
                            ObjectValue val = new ObjectValue();
                            if (item == null || item.Trim() == "")
                            {
                                val.Path = info.Name;
                            }
                            else
                            {
                                val.Path = item + "." + info.Name;
                            }
                            val.Path = val.Path + "." + kvp.Key;
                            val.Value = kvp.Value;
                            values.Add(val);
                        }
                    }
                    catch (Exception)
                    { }
                    continue;
                }
                else if (info.PropertyType.BaseType == typeof(Array))
                {
                    // Array-typed properties are skipped and never recursed into.
                    continue;
                }
                else if (info.PropertyType.FullName.StartsWith("System.Collections") ||
                    info.PropertyType.FullName.StartsWith("System.Data.SerializationFormat"))
                {
                    // Other System.Collections types and SerializationFormat are skipped as well.
                    continue;
                }
				else if ((info.PropertyType.FullName.StartsWith("System.") || info.PropertyType.IsEnum) && info.PropertyType.IsPublic)// If it is a simple public type we are supporting
				{
                    // Types from the System namespace, including String, DateTime and their
                    // nullable forms, and enums become leaf values here and are never recursed
                    // into.
                    ObjectValue val = new ObjectValue();
                    if (item == null || item.Trim() == "")
                    {
                        val.Path = info.Name;
                    }
                    else
                    {
                        val.Path = item + "." + info.Name;
                    }
                    if (pathStart != null && pathStart.Trim() != "")
                    {
                        val.Path = pathStart.Trim() + "." + val.Path;
                    }

                    // A DescriptionAttribute whose text is NOTIMPORTABLE excludes the property.
                    // Its value is still read below, but it is not added.
                    object[] atts = info.GetCustomAttributes(false);
                    bool include = true;
                    foreach (object att in atts)
                    {
                        if (att is DescriptionAttribute)
                        {
                            if (((DescriptionAttribute)att).Description == "NOTIMPORTABLE")
                            {
                                include = false;
                            }
                        }
                    }
                    if (atts.Length == 0)
                    {
                        val.Description = info.Name;
                    }
                    else
                    {
                        // With several DescriptionAttributes the last one wins; if none gives
                        // text, the property name becomes the label.
                        foreach (object att in atts)
                        {

                            if (att is DescriptionAttribute)
                            {
                                val.Description = ((DescriptionAttribute)att).Description;
                            }
                            else
                            {
                                att.GetType().ToString();
                            }
                            
                        }
                        if (val.Description == null || val.Description == "")
                        {
                            val.Description = info.Name;
                        }
                    }
                    if (DescriptionStart != null && DescriptionStart.Trim() != "")
                    {
                        val.Description = DescriptionStart.Trim() + Arrow + val.Description;
                    }
                    val.Description = val.Description.Trim();
					
					object value = t.GetProperty(info.Name).GetValue(o, null);
                    if (value == null)
                    {
                        val.Value = "";
                    }
                    else if (value is double || value is double? || value is float || value is float? || value is decimal || value is decimal?)
                    {
                        
                        // This weight/length/width/height exemption tests the full label, parent
                        // labels included, rather than the property name. A Price under a parent
                        // labelled "Shipping weight" therefore keeps its raw number.
                        if (val.Description.ToLower().Contains("weight") || val.Description.ToLower().Contains("length") || val.Description.ToLower().Contains("width") || val.Description.ToLower().Contains("height"))
                        {
                            val.Value = value.ToString();
                        }
                        else
                        {
                            val.Value = formatValue(value);
                        }
                    }
                    else
                    {
                        val.Value = value.ToString();
                    }

                    // GetSetMethod() returns only a public setter. Read-only properties and those
                    // with non-public setters are therefore left out, even though their getters
                    // have already run.
                    MethodInfo infoSetter = info.GetSetMethod();
                    if (infoSetter != null && !infoSetter.IsPrivate && include)
                    {
                        values.Add(val);
                    }
				}
                else if (info.PropertyType.IsClass) //Class so we need to look at this as well.
                {
                    // Without a DescriptionAttribute the child label is the parent label and the
                    // property name joined with no separator, so Customer then Address gives
                    // "CustomerAddress" and City is labelled "CustomerAddress ▷ City". With an
                    // attribute the child label is the parent label, a space and the description.
                    string newDescriptionStart = "";
                    #region Get New Description Start from the DescriptionAttribute
                    if (infos.Count(k => k.PropertyType == info.PropertyType) > 0)
                    {
                        try
                        {
                            object[] atts = info.GetCustomAttributes(false);
                            if (atts.Length == 0)
                            {
                                newDescriptionStart = DescriptionStart + info.Name;
                            }
                            else
                            {
                                bool found = false;
                                foreach (object att in atts)
                                {
                                    if (att is DescriptionAttribute)
                                    {
                                        newDescriptionStart = (DescriptionStart.Trim() + " " + ((DescriptionAttribute)att).Description);
                                        newDescriptionStart = newDescriptionStart.Trim();

                                        found = true;
                                    }
                                }
                                if (!found)
                                {
                                    newDescriptionStart = DescriptionStart + info.Name;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            newDescriptionStart = info.Name;
                        }
                    }
                    #endregion
                    object objectValue = t.GetProperty(info.Name).GetValue(o, null);
                    // This level's item, prefixed by pathStart, becomes the child's pathStart, and
                    // the child's own property name is passed as its item.
                    string path = item;
                    if (pathStart != null && pathStart.Trim() != "")
                    {
                        path = pathStart.Trim() + "." + path;
                        path = path.Trim();
                    }

                    if (ancestors == null)
                    {
                        ancestors = new List<object>();
                    }
                    // o stays on the list only while its child is walked, and the finally removes
                    // it even if the recursion throws, so the list always matches the call depth.
                    // A child that is already on the list by reference is skipped, which ends
                    // cycles such as a property pointing back to a parent. The same object under
                    // two sibling properties is still flattened twice.
                    ancestors.Add(o);
                    try
                    {
                        if (objectValue != null && !ancestors.Any(k => ReferenceEquals(k, objectValue)))
                        {
                            GetValues(ref objectValue, info.Name, ref values, newDescriptionStart, path);
                        }
                    }
                    finally
                    {
                        ancestors.RemoveAt(ancestors.Count - 1);
                    }
                }
            }
		}

        /// <summary>
        /// Makes one ObjectValue per column of the row: path pathStart.ColumnName, label
        /// DescriptionStart ▷ ColumnName, and the cell's text. DBNull cells give "" because
        /// DBNull.ToString returns an empty string. A column that fails to read is skipped.
        /// </summary>
        public static void GetValues(ref DataRow row, string item, ref List<ObjectValue> values, string DescriptionStart = "", string pathStart = "")
        {
            if (values == null)
            {
                values = new List<ObjectValue>();
            }
            foreach (DataColumn column in row.Table.Columns)
            {
                try
                {
                    string description = column.ColumnName;
                    string path = column.ColumnName;
                    if (DescriptionStart != null && DescriptionStart.Trim() != "")
                    {
                        description = DescriptionStart.Trim() + Arrow + column.ColumnName;
                    }
                    if (pathStart != null && pathStart.Trim() != "")
                    {
                        path = pathStart.Trim() + "." + path;
                    }
                    values.Add(new ObjectValue() { Description = description, Path = path, Value = row[column.ColumnName].ToString() });
                }
                catch (Exception) { }
            }
        }
    }
}
