using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using PriraVik.DataHelper.ImportSource;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using Xunit;

namespace PriraVik.Tests.DataHelper
{
    public class ImportedAddress
    {
        public string City { get; set; }
    }

    public class ImportedCustomer
    {
        public string Name { get; set; }
        public int Count { get; set; }
        public bool Active { get; set; }
        public ImportedAddress Address { get; set; }
        public ImportedCustomer() { Address = new ImportedAddress(); }
    }

    /// <summary>
    /// An import template read back from its file, its source read line by line, and each row
    /// mapped onto a new object, as the import service joins them.
    /// </summary>
    public class ImportTemplateTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "DataHelperTemplate_" + Guid.NewGuid().ToString("N"));

        public ImportTemplateTests() { Directory.CreateDirectory(_dir); }
        public void Dispose() { Directory.Delete(_dir, true); }

        static ImportMapping Map(string column, string destination, Type type, params TranslationItem[] items)
        {
            var mapping = new ImportMapping { DestinationPath = destination, DestinationTypeString = type.ToString() };
            mapping.Source.MappedColumn.SourceColumnName = column;
            mapping.Source.MappedColumn.Manipulations.TranslationItems.AddRange(items);
            return mapping;
        }

        static ImportedCustomer Build(ImportTemplate template, DataRow row, List<string> errors)
        {
            object customer = new ImportedCustomer();
            var values = new List<ImportValues>();
            foreach (ImportMapping mapping in template.ImportMappings)
            {
                values.Add(new ImportValues { Destination = mapping.DestinationPath, DestinationType = Type.GetType(mapping.DestinationTypeString), Value = mapping.Source.GetValue(row, null, null) });
            }
            errors.AddRange(ObjectsToFields.SetFields(ref customer, values));
            return (ImportedCustomer)customer;
        }

        [Fact]
        public void SavedTemplateImportsEachLineIntoAnObject()
        {
            var upper = new TranslationItem { ManipulationType = Manipulations.AdjustCase };
            upper.SetObject(new CaseAdjustment { CaseType = CaseTypes.UCase });
            var saved = new ImportTemplate { Name = "Customers", ImportSourceType = ImportType.DelimitedFile };
            saved.DelimitedFileSettings = new DelimitedFileSettings { ColumnHeaders = true, Delimiter = ";", Qualifier = "" };
            saved.ImportMappings.Add(Map("Name", "->Name", typeof(string)));
            saved.ImportMappings.Add(Map("Orders", "->Count", typeof(int)));
            saved.ImportMappings.Add(Map("Town", "->Address->City", typeof(string), upper));
            string templateFile = Path.Combine(_dir, saved.GetFormattedFileName(saved.Name, typeof(ImportedCustomer)));
            saved.SaveFile(templateFile);
            string dataFile = Path.Combine(_dir, "customers.txt");
            File.WriteAllText(dataFile, "Name;Orders;Town\r\nAnn;3;oslo\r\nBob;x;rome\r\n");

            var template = new ImportTemplate();
            template.LoadFile(templateFile);
            var source = new DelimitedFileImport { FileSettings = template.DelimitedFileSettings, FileName = dataFile };
            var customers = new List<ImportedCustomer>();
            var errors = new List<string>();
            source.RowRead += (s, e) => customers.Add(Build(template, e.Row, errors));
            source.LoadByLine();

            Assert.Equal("Customers", template.GetNameFromFormattedFileName(Path.GetFileName(templateFile), typeof(ImportedCustomer)));
            Assert.Equal(2, customers.Count);
            Assert.Equal(new object[] { "Ann", 3, "OSLO" }, new object[] { customers[0].Name, customers[0].Count, customers[0].Address.City });
            Assert.Equal(new object[] { "Bob", 0, "ROME" }, new object[] { customers[1].Name, customers[1].Count, customers[1].Address.City });
            Assert.Single(errors);
            Assert.Contains("`x`", errors[0]);
        }

        [Fact]
        public void FieldsAreReadAndListedByPath()
        {
            object customer = new ImportedCustomer { Address = new ImportedAddress { City = "Oslo" } };
            var fields = new List<Field>();
            ObjectsToFields.GetFields(typeof(ImportedCustomer), "", ref fields);

            Assert.Equal("Oslo", ObjectsToFields.GetField("->Address->City", customer));
            Assert.Null(ObjectsToFields.GetField(" ", customer));
            Assert.Throws<Exception>(() => ObjectsToFields.GetField("->Nothing", customer));
            Assert.Contains(fields, f => f.FieldPath == "->Address->City");
        }

        [Fact]
        public void SetFieldsConvertsBooleansAndReportsUnknownProperties()
        {
            object customer = new ImportedCustomer();
            string[] errors = ObjectsToFields.SetFields(ref customer, new List<ImportValues>
            {
                new ImportValues { Destination = "->Active", Value = " yes " },
                new ImportValues { Destination = "->Missing", Value = "1" },
            });

            Assert.True(((ImportedCustomer)customer).Active);
            Assert.Single(errors);
        }

        [Fact]
        public void ModificationScriptIsCompiledAndChangesTheObject()
        {
            var template = new ImportTemplate
            {
                Script_ModifyMethod = "((ImportedCustomer)o).Name = ((ImportedCustomer)o).Name + table.Rows.Count;",
                Script_Usings = new[] { "PriraVik.Tests.DataHelper" }
            };
            template.LoadCompileModificationScript(new[] { typeof(ImportedCustomer) });
            object customer = new ImportedCustomer { Name = "Ann" };
            var table = new DataTable();
            table.Rows.Add();

            template.ScriptedModificationObject.ModifyObject(ref customer, table);

            Assert.True(template.ModificationScriptEnabled);
            Assert.Equal("Ann1", ((ImportedCustomer)customer).Name);
        }
    }
}
