using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PELVAVIO.Shipping.BusinessObjects;

namespace PriraVik.Desktop.GUI.PELVAVIO.Import.ViewModels
{
    public partial class MultiselectPopupViewModel
    {
        /// <summary>
        /// Reads a pipe-separated template file whose first line is the header, as the other
        /// imports do: one template a line, its name, contact and address taken by column name.
        /// </summary>
        private TemplateItem[] GetTemplateItemsFromFile(string fullPath, out Exception exception)
        {
            exception = null;
            Regex csvParser = new Regex("\\|");
            List<TemplateItem> result = new List<TemplateItem>();
            string[] lines = File.ReadAllLines(fullPath);
            string[] header = csvParser.Split(lines[0]);

            foreach (string dataLine in lines.Skip(1).Distinct())
            {
                try
                {
                    string[] cols = csvParser.Split(dataLine);
                    result.Add(new TemplateItem
                    {
                        Name = GetDataFromColumn("Name", header, cols),
                        Contact = GetDataFromColumn("Contact", header, cols),
                        Company = GetDataFromColumn("CompanyName", header, cols),
                        Address1 = GetDataFromColumn("Address1", header, cols),
                        City = GetDataFromColumn("Town", header, cols),
                        Country = GetDataFromColumn("Country", header, cols),
                        Reference = GetDataFromColumn("Reference", header, cols)
                    });
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
            }
            return result.ToArray();
        }
    }
}
