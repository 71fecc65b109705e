/*
 * Builds the list of wizard fields from a comma-separated text file in the core library folder. It
 * also offers a helper that resolves a type name across the assemblies loaded in the current
 * domain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.DataHelper.Translation;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using System.IO;

namespace PriraVik.Integration.Business
{
    public static class IntegrationWizardFields
    {
        public static List<IntegrationWizardField> GetFields()
        {
            var fields = new List<IntegrationWizardField>();
            try
            {
                // A missing file yields an empty list. An exception while reading or parsing is
                // swallowed, and the fields collected so far are returned without the sort.
                string path = Paths.CoreLibraryPath + @"\IntgWizFlds.txt";
                if (File.Exists(path))
                {
                    string[] lines = File.ReadAllLines(path);
                    // Starts at 1 to skip the header line.
                    for (int i = 1; i < lines.Length; i++)
                    {
                        // Splits on every comma with empty entries kept and no quote handling.
                        // Lines with fewer than three parts are skipped.
                        var data = lines[i].Split(new string[] { "," }, System.StringSplitOptions.None);
                        if (data.Length > 2)
                        {
                            var field = new IntegrationWizardField();
                            field.Description = data[1].Trim();
                            // Column order is field name, description, data type name, then an
                            // optional editor kind.
                            field.FieldName = data[0].Trim();
                            var typeName = data[2].Trim();
                            if (data.Length > 3)
                            {
                                // Trimmed and lowercased, so " TextBox" becomes "textbox".
                                field.FieldType = data[3].Trim().ToLower();
                            }
                            try
                            {
                                // The data type name is stored as the trimmed text from the file.
                                field.FieldDataType = typeName;
                            }
                            catch (Exception exc)
                            {
                                string message = exc.Message;
                                field.FieldDataType = typeof(string).FullName;
                            }
                            fields.Add(field);
                        }
                    }
                }
                // Sorted by description with the default comparer, so the order of the file lines
                // is not kept.
                fields = fields.OrderBy(x => x.Description).ToList();
                return fields;
            }
            catch (Exception) { }
            return fields;
        }
        /// <summary>
        /// Tries Type.GetType first, which finds a type by a plain name only in the calling
        /// assembly or the core library and otherwise needs an assembly-qualified name. It then
        /// searches each loaded assembly in turn and returns the first match, or null if none has
        /// the type.
        /// </summary>
        public static Type GetType(string typeName)
        {
            Type type = Type.GetType(typeName);
            if (type != null) return type;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(typeName);
                if (type != null)
                    return type;
            }
            return null;
        }
    }
}
