// The screen field list that the call-integration action offers,
// read as 091 (Link Screen Events) reads it, from IntgWizFlds.txt in the core library folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PriraVik.Desktop.Integration.GUI.Actions
{
    /// <summary>
    /// A screen field the call-integration action can fill: its id, description, data type name
    /// and control type.
    /// </summary>
    [Serializable]
    public class Field
    {
        public string FieldName { get; set; }
        public string Description { get; set; }
        public string FieldDataType { get; set; }
        public string FieldType { get; set; }

        public Field()
        {
            FieldName = "";
            Description = "";
            FieldDataType = "System.String";
            FieldType = "textbox";
        }
    }
}

namespace PriraVik.Desktop.Integration.GUI.Models
{
    using PriraVik.Desktop.Integration.GUI.Actions;

    public static class Fields
    {
        /// <summary>
        /// Reads IntgWizFlds.txt (header line, then name, description, data type and an optional
        /// control type, comma separated), ordered by description. A missing file gives an empty list.
        /// </summary>
        public static List<Field> GetFields()
        {
            var retval = new List<Field>();
            var fileName = PriraVik.Client.Infrastructure.Paths.CoreLibraryPath + "\\IntgWizFlds.txt";
            if (!File.Exists(fileName)) { return retval; }
            var lines = File.ReadAllLines(fileName);
            for (int i = 1; i < lines.Length; i++)
            {
                var items = lines[i].Split(',');
                if (items.Length < 3) { continue; }
                var fld = new Field() { FieldName = items[0].Trim(), Description = items[1].Trim(), FieldDataType = items[2].Trim() };
                if (items.Length > 3) { fld.FieldType = items[3].Trim().ToLower(); }
                retval.Add(fld);
            }
            return retval.OrderBy(k => k.Description).ToList();
        }
    }
}
