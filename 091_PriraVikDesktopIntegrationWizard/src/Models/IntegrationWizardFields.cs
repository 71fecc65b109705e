/*
 * Loads field descriptions from a comma-separated text file into IntegrationWizardField objects,
 * and offers a type-name lookup across loaded assemblies. IntegrationWizardField has the same
 * members and defaults as Field.
 */
using PriraVik.Client.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    public static class IntegrationWizardFields
    {

        /// <summary>
        /// Reads IntgWizFlds.txt under the core library path, skipping the first row. A row needs
        /// at least three comma-separated columns: name, description and data type, with an
        /// optional fourth for control type. Example: "CUST_NO, Customer No ,System.Int32, TextBox"
        /// gives FieldName "CUST_NO", Description "Customer No", FieldDataType "System.Int32" and
        /// FieldType "textbox".
        /// </summary>
        public  static List<IntegrationWizardField> GetFields()
        {
            var retval = new List<IntegrationWizardField>();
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
                            var newFld = new IntegrationWizardField();
                            newFld.Description = items[1].Trim();
                            newFld.FieldName = items[0].Trim();
                            var strType = items[2].Trim();

                            if (items.Length > 3)
                            {
                                newFld.FieldType = items[3].Trim().ToLower();
                            }
                            var strValue = "";
                            try
                            {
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
                // Sorting happens only after every row is read. An exception anywhere above is
                // swallowed and returns the rows collected so far in file order, and a missing
                // file gives an empty list.
                retval = retval.OrderBy((k) => k.Description).ToList();

            }
            catch (Exception)
            {

            }
            return retval;

        }
        /// <summary>
        /// Tries Type.GetType first, then each assembly already loaded in the AppDomain, and
        /// returns null when none of them knows the name.
        /// </summary>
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
    /// <summary>
    /// IntegrationWizardField
    /// Serializable field description with the same members as <see cref="Field"/>.
    /// </summary>
    [Serializable]
    public class IntegrationWizardField
    {
        public string FieldName { get; set; }
        public string Description { get; set; }
        public string FieldDataType { get; set; }
        public string FieldType { get; set; }
        /// <summary>
        /// These defaults match Field: System.String and "textbox", with an empty name and
        /// description.
        /// </summary>
        public IntegrationWizardField()
        {
            FieldName = "";
            Description = "";
            FieldDataType = "System.String";
            FieldType = "textbox";
        }
    }
}
