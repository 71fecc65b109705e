using PriraVik.Client.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    public static class Fields
    {

        /// <summary>
        /// Reads IntgWizFlds.txt from the core library path. The first line is skipped as a header.
        /// Columns are name, description and data type, plus an optional field type, which is
        /// trimmed and lowercased. Rows with fewer than three columns are skipped. Commas
        /// always split columns, with no quoting. A missing file gives an empty list, and any
        /// exception returns the rows read so far, unsorted.
        /// </summary>
        public static List<Field> GetFields()
        {
            var retval = new List<Field>();
            try
            {
                var fileName = PriraVik.Client.Infrastructure.Paths.CoreLibraryPath + "\\IntgWizFlds.txt";
                if (File.Exists(fileName))
                {
                    var lines = File.ReadAllLines(fileName);
                    for (int i = 1; i < lines.Length; i++)
                    {
                        var items = lines[i].Split(new string[] { "," }, StringSplitOptions.None);
                        if (items.Length > 2)
                        {
                            var newFld = new Field();
                            newFld.Description = items[1].Trim();
                            newFld.FieldName = items[0].Trim();
                            var strType = items[2].Trim();
                            
                            if (items.Length > 3)
                            {
                                newFld.FieldType = items[3].Trim().ToLower();
                            }
                            var strValue="";
                            try
                            {
                                // The data type is stored as written and resolved only later.
                                // Names that cannot be resolved behave as string.
                                newFld.FieldDataType = strType;
                            }
                            catch (Exception ex)
                            {
                                strValue = ex.Message;
                                newFld.FieldDataType = typeof(String).FullName;
                            }
                            retval.Add(newFld);
                        }
                    }
                }
                retval = retval.OrderBy((k) => k.Description).ToList();

            }
            catch (Exception)
            {
                
            }
            return retval;

        }
        public static System.Type GetType(string typeName)
        {

            var type = System.Type.GetType(typeName);
            if (type != null)
                return type;
            foreach (var a in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                type = a.GetType(typeName);
                if (type != null)
                    return type;
            }
            return null;

        }

    }
}
