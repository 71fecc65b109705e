/*
 * Flattens objects into DataTables by reflection: GetValues walks public properties, recursing
 * into class-typed ones, and emits ObjectValue entries with a dotted Path, a display Description
 * and a text Value. ObjectToTable and ObjectsToTable turn the paths into columns and the values
 * into rows. GetValue separately resolves a single output value from a DataRow or object according
 * to a TranslationMapping. A thread-static ancestor list shared by the recursive GetValues calls
 * stops descent into an object that is already on the current path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Data;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.IO;
using System.Data.OleDb;
using System.Data.Common;
using System.Collections;
using PriraVik.DataHelper.Translation;
using DataColumn = System.Data.DataColumn;


namespace PriraVik.DataHelper
{
public static class ObjectToDataTable
{
    /// <summary>
    /// Joins description levels for display, e.g. "Customer ▷ Name".
    /// </summary>
    public const string Arrow = " ▷ ";

    /// <summary>
    /// Stack of objects whose properties are being walked right now; thread-static, so each thread
    /// keeps its own stack across recursive GetValues calls.
    /// </summary>
    [ThreadStatic]
    private static List<object> _ancestors;

    public static DataTable ObjectToTable(object o)
    {
        // A single object only; collections are refused with a message pointing to ObjectsToTable.
        if( o is System.Collections.ICollection)
        {
            string msg = "To export a collection of items use ObjectsToTable<T>";
            throw new Exception(msg);
        }
        else
        {
            Type itemType = o.GetType();
            DataTable table = new DataTable(itemType.Name);
            List<ObjectValue> Values = new List<ObjectValue>();
            GetValues(ref o, "", ref Values);
            List<string> ObjectValues = new List<string>();
            foreach (ObjectValue ov in Values)
            {
                string newColumn = ov.Path;
                // A repeated path gets the first free numeric suffix: with "Name" and "Name1"
                // present, ii stops at 2 and "Name2" is added. The value is added in the same
                // order, so values line up with columns by position.
                if (table.Columns.Contains(ov.Path))
                {
                    int ii = 1;
                    for (; table.Columns.Contains(newColumn + ii.ToString()); ii++) ;

                    table.Columns.Add(newColumn + ii.ToString());
                }
                else
                {
                    table.Columns.Add(ov.Path);
                }
                ObjectValues.Add(ov.Value);
            }
            // The table always holds exactly one row.
            table.Rows.Add(ObjectValues.ToArray());
            
            return table;
        }
    }

    /// <summary>
    /// Columns come from the first item when it is not null, otherwise from a fresh objectType
    /// instance, so objectType needs a public parameterless constructor only when there is no
    /// first item.
    /// </summary>
    public static DataTable ObjectsToTable(List<object> objects, Type objectType)
    {
        object sampleObject = null;

        // Columns come from one sample; with no usable first item a new objectType instance is
        // built, which throws if it has no public parameterless constructor.
        if (objects != null && objects.Count > 0 && objects[0] != null)
        {
            sampleObject = objects[0];
        }
        else
        {
            sampleObject = Activator.CreateInstance(objectType);
        }

        List<ObjectValue> row = new List<ObjectValue>();
        Type itemType = sampleObject.GetType();
        DataTable table = new DataTable(itemType.Name);

        // Get the Column Names
        GetValues(ref sampleObject, "", ref row);

        foreach (ObjectValue firstRowValue in row)
        {
            string newColumn = firstRowValue.Path;
            // Same suffix rule as ObjectToTable: a second "Name" path becomes column "Name1".
            if (table.Columns.Contains(firstRowValue.Path))
            {
                int ii = 1;
                for (; table.Columns.Contains(newColumn + ii.ToString()); ii++) ;

                table.Columns.Add(newColumn + ii.ToString());
            }
            else
            {
                table.Columns.Add(firstRowValue.Path);
            }
        }

        if (objects != null)
        {
            foreach (object o in objects)
            {
                // The one list is reused for every item, so it is cleared before each walk.
                row.Clear();

                object newO = o;
                // A null item is not walked and yields a row of empty strings.
                if (newO != null)
                {
                    GetValues(ref newO, "", ref row);
                }
                List<string> ObjectValues = new List<string>();

                foreach (DataColumn column in table.Columns)
                {
                    // Cells are matched by Path equal to the column name, using the first match.
                    // The column set is fixed by the sample, so paths an item has beyond it are
                    // dropped and missing ones become "".
                    if (row.Where(k => k.Path == column.ColumnName).Count() < 1)
                    {
                        ObjectValues.Add("");
                    }
                    else
                    {
                        ObjectValues.Add(row.Where(k => k.Path == column.ColumnName).First().Value);
                    }
                }

                table.Rows.Add(ObjectValues.ToArray());
            }
        }

        return table;
    }

    /// <summary>
    /// Picks a value by column.ColumnType: Default returns the fixed value, Logic evaluates the
    /// logic item, Concatenation joins text pieces and source values and then applies an optional
    /// translation, and any other type reads SourceColumnName and applies the mapped column's
    /// manipulations. A DataRow is read by column name; any other object goes through
    /// ImportTemplate.ObjectsToFields.GetField.
    /// </summary>
    public static object GetValue(ref object o, TranslationMapping column, List<CustomTranslation> translations, List<SavedTranslation> savedTranslations)
    {
        // A null translations list is replaced with an empty one before it reaches the Apply and
        // Evaluate calls; savedTranslations is passed on as given.
        if (translations == null)
        {
            translations = new List<CustomTranslation>();
        }
        if (column.ColumnType == TranslationMappingType.Default)
        {
            return (column.DefaultValue);
        }
        else if (column.ColumnType == TranslationMappingType.Logic)
        {
            // A missing or unpopulated logic item yields "" rather than an evaluation.
            if (column.LogicItem == null || column.LogicItem.Populated == false)
            {
                return "";
            }

            return column.LogicItem.Evaluate(o, translations, savedTranslations);
        }
        else if (column.ColumnType == TranslationMappingType.Concatenation)
        {
            string result = "";

            foreach (ConcatenationItem i in column.ConcatenatedColumns.Items)
            {
                if (i.ItemType == ConcatendatedItemType.String)
                {
                    string value = i.TextValue;
                    // An empty text piece becomes one space, so pieces [FirstName, "", LastName]
                    // give "Ann Lee" for values Ann and Lee.
                    if (value.Length == 0)
                    {
                        value = " ";
                    }
                    result += value;
                }
                else if (i.ItemType == ConcatendatedItemType.DataColumn)
                {
                    // A piece with a blank source column name contributes nothing.
                    if (i.ColumnValue.SourceColumnName != null && i.ColumnValue.SourceColumnName.Trim() != "")
                    {

                        // DataRow to Columns or any object to properties
                        object columnValue = null;
                        if (o is DataRow)
                        {
                            columnValue = ((DataRow)o)[i.ColumnValue.SourceColumnName];
                        }
                        else
                        {
                            columnValue = ImportTemplate.ObjectsToFields.GetField(i.ColumnValue.SourceColumnName, o);
                        }

                        // A null source value adds nothing; a non-null one is added after its own
                        // manipulations.
                        if (columnValue != null)
                        {
                            result += i.ColumnValue.Manipulations.Apply(columnValue, translations, savedTranslations);
                        }
                    }
                }
            }

            // The optional translation runs once on the fully joined text.
            if (column.ConcatenatedColumns.Translation != null)
            {
                return column.ConcatenatedColumns.Translation.Apply(result, translations, savedTranslations);
            }
            return result;
        }
        else
        {
            object value = null;
            if (o is DataRow)
            {
                value = ((DataRow)o)[column.SourceColumnName];
            }
            else
            {
                value = ImportTemplate.ObjectsToFields.GetField(column.SourceColumnName, o);
            }

            if (value != null)
            {
                // For a DateTime value each DateFormat manipulation gets an empty InputFormat.
                // SetObject writes the change back into the mapping's own TranslationItems, so it
                // stays on column.MappedColumn after this call.
                if (value is DateTime)
                {
                    // check format strings.
                    foreach (TranslationItem item in column.MappedColumn.Manipulations.TranslationItems)
                    {
                        if (item.ManipulationType == Manipulations.DateFormat)
                        {
                            DateTranslationMapping newObject = (DateTranslationMapping)item.GetObject();
                            newObject.InputFormat = "";
                            item.SetObject(newObject);
                        }
                    }
                }

                return column.MappedColumn.Manipulations.Apply(value, translations, savedTranslations);
            }
            else
            {
                // A null source value gives "" without running any manipulation.
                return "";
            }
        }
    }

    /// <summary>
    /// One flattened property: Value as text, Description for display, Path as the column key; all
    /// three start as "".
    /// </summary>
    public class ObjectValue
    {
        public string Value { get; set; }

        public string Description { get; set; }

        public string Path { get; set; }

        public ObjectValue() { Value = ""; Description = ""; Path = ""; }
    }


    /// <summary>
    /// Appends to values rather than replacing it. item is the property name that led here and
    /// pathStart the path above it. For example, with Customer.Address.Street, the call for Address
    /// gets item "Address" and pathStart "Customer", so Street's path is "Customer.Address.Street".
    /// DescriptionStart prefixes each description.
    /// </summary>
    public static void GetValues(ref object o,
     string item,
     ref List<ObjectValue> values, string DescriptionStart = "", string pathStart = "")
    {
        // A null object is replaced by an empty string before reflection, and through ref the
        // caller's variable changes too.
        if (o == null)
        {
            o = "";
        }
        // A null list is replaced by a new one, which the caller receives through ref.
        if (values == null)
        {
            values = new List<ObjectValue>();
        }

        Type objType = o.GetType();
        PropertyInfo[] props = objType.GetProperties();

        foreach (PropertyInfo info in props)
        {
            string typeName;

            typeName = info.PropertyType.FullName;
            bool doImport = true;

            // Any string-keyed dictionary is read; a null entry value becomes "". Each entry
            // becomes its own path, e.g. "Extra.Colour".
            if (typeName.StartsWith("System.Collections.Generic.Dictionary`2[[System.String,"))
            {
                try
                {
                    object value = objType.GetProperty(info.Name).GetValue(o, null);
                    System.Collections.IDictionary Dict = (System.Collections.IDictionary)value;
                    // A null dictionary makes this loop throw, and the catch below turns that into
                    // no values.
                    foreach (System.Collections.DictionaryEntry value2 in Dict)
                    {
                        ObjectValue oo2 = new ObjectValue();
                        if (item == null || item.Trim() == "") { oo2.Path = info.Name; } else { oo2.Path = item + "." + info.Name; }

                        oo2.Path = oo2.Path + "." + value2.Key;
                        oo2.Value = value2.Value == null ? "" : value2.Value.ToString();
                        oo2.Description = info.Name;

                        values.Add(oo2);
                    }
                }
                catch (Exception ex)
                {
                    string s = ex.Message;
                }
            }
            else if (typeName.Contains("KeyValuePair"))
            {
                try
                {
                    object value = objType.GetProperty(info.Name).GetValue(o, null);
                    List<KeyValuePair<string, string>> Dict = (List<KeyValuePair<string, string>>)value;
                    foreach (KeyValuePair<string, string> value2 in Dict)
                    {
                        ObjectValue oo2 = new ObjectValue();
                        if (item == null || item.Trim() == "") { oo2.Path = info.Name; } else { oo2.Path = item + "." + info.Name; }
                        oo2.Path = oo2.Path + "." + value2.Key;
                        oo2.Value = value2.Value;
                        values.Add(oo2);
                    }
                }
                catch (Exception)
                {
                }
            }
            else if (info.PropertyType.BaseType == typeof(Array)
                || typeName.StartsWith("System.Collections")
                || typeName.StartsWith("System.Data.SerializationFormat")
                )
            {
                continue;
            }
            else if ((typeName.StartsWith("System.") || info.PropertyType.IsEnum) && info.PropertyType.IsPublic)
            {
                {

                    ObjectValue oo = new ObjectValue();
                    if (item == null || item.Trim() == "") { oo.Path = info.Name; } else { oo.Path = item + "." + info.Name; }
                    if (pathStart != null && pathStart.Trim() != "") { oo.Path = pathStart.Trim() + "." + oo.Path; }

                    object[] Attributes = info.GetCustomAttributes(false);

                    foreach (object attrib in Attributes)
                    {
                        if ((attrib is DescriptionAttribute) && ((DescriptionAttribute)attrib).Description == "NOTIMPORTABLE")
                        {
                            doImport = false;
                        }
                    }

                    // Description: the last DescriptionAttribute wins; with none, or with an empty
                    // one, the property name is used.
                    if (Attributes.Length == 0)
                    {
                        oo.Description = info.Name;
                    }
                    else
                    {
                        foreach (object attrib in Attributes)
                        {
                            if (attrib is DescriptionAttribute)
                            {
                                oo.Description = (attrib as DescriptionAttribute).Description;
                            }
                            else
                            {
                                string atts = attrib.GetType().ToString();
                            }
                        }

                        if (oo.Description == null || oo.Description == "") { oo.Description = info.Name; }

                    }

                    if (DescriptionStart != null && DescriptionStart.Trim() != "")
                    {
                        oo.Description = DescriptionStart.Trim() + Arrow + oo.Description;
                    }

                    oo.Description = oo.Description.Trim();

                    // The value is read before the setter check, so the getter runs even for
                    // properties that end up excluded.
                    object value = objType.GetProperty(info.Name).GetValue(o, null);
                    if (value == null)
                    {
                        oo.Value = "";
                    }
                    else
                    {
                        oo.Value = value.ToString();
                    }

                    MethodInfo methodGetSet = info.GetSetMethod();
                    if (methodGetSet != null && !methodGetSet.IsPrivate && doImport)
                    {
                        values.Add(oo);
                    }
                }
            }
            else if (info.PropertyType.IsClass)
            {
                string objTypeDescription = "";
                if (props.Count(k => k.PropertyType == info.PropertyType) > 0)
                {
                    try
                    {
                        object[] Attributes = info.GetCustomAttributes(false);
                        // Child description prefix: with no attributes the property name is
                        // appended straight to DescriptionStart; with a DescriptionAttribute its
                        // text is appended after a space.
                        if (Attributes.Length == 0)
                        {
                            objTypeDescription = DescriptionStart + info.Name;
                        }
                        else
                        {

                            bool found = false;
                            foreach (object attibitue in Attributes)
                            {
                                if (attibitue is DescriptionAttribute)
                                {
                                    objTypeDescription = DescriptionStart.Trim() + " " + (attibitue as DescriptionAttribute).Description;
                                    objTypeDescription = objTypeDescription.Trim();
                                    found = true;
                                }
                            }
                            if (found == false)
                            {
                                objTypeDescription = DescriptionStart + info.Name;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        objTypeDescription = info.Name;
                    }
                }

                object o2 = objType.GetProperty(info.Name).GetValue(o, null);
                // seperator becomes the child's pathStart: this level's item, prefixed with
                // pathStart when there is one.
                string seperator = item;
                if (pathStart != null && pathStart.Trim() != "") { seperator = pathStart.Trim() + "." + seperator; seperator = seperator.Trim(); }
                if (o2 != null)
                {
                    if (_ancestors == null) { _ancestors = new List<object>(); }
                    // The current object is pushed before recursing and popped in finally even if
                    // the child walk throws. A child that is reference-equal to any object on the
                    // stack is skipped, so Barcode.Self, which returns its own instance, is not
                    // walked.
                    _ancestors.Add(o);
                    try
                    {
                        if (!_ancestors.Any(a => ReferenceEquals(a, o2)))
                        {
                            GetValues(ref o2, info.Name, ref values, objTypeDescription, seperator);
                        }
                    }
                    finally
                    {
                        _ancestors.RemoveAt(_ancestors.Count - 1);
                    }
                }
            }
        }
        int count = values.Count;
    }

    /// <summary>
    /// DataRow counterpart: one entry per table column, with the column name as the path and the
    /// description, each prefixed like the object version. A column whose read fails is skipped,
    /// and a DBNull cell becomes "" through ToString.
    /// </summary>
    public static void GetValues(ref DataRow row,
     string item,
     ref List<ObjectValue> values, string DescriptionStart = "", string pathStart = "")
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
                string seperator = column.ColumnName;
                if (DescriptionStart != null && DescriptionStart.Trim() != "")
                {
                    description = DescriptionStart.Trim() + Arrow + column.ColumnName;
                }
                if (pathStart != null && pathStart.Trim() != "")
                {
                    seperator = pathStart.Trim() + "." + seperator;
                }

                ObjectValue oo = new ObjectValue()
                {
                    Description = description,
                    Path = seperator,
                    Value = row[column.ColumnName].ToString()
                };

                values.Add(oo);
            }
            catch (Exception)
            {
            }
        }
        int count = values.Count;
    }
}

}
