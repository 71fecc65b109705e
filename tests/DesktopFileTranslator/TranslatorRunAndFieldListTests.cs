using System.Collections.Generic;
using System.IO;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataSourceTranslation.BusinessObjects;
using PriraVik.DataSourceTranslation.BusinessObjects.DataProviders;
using PriraVik.Desktop.Export.GUI.Models;
using PriraVik.Desktop.File.Translator.Services;
using PriraVik.Desktop.ImportWizard.GUI.Models;
using PriraVik.Tests.DataProviders;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;
using ExportTemplate = PriraVik.Desktop.Export.GUI.Models.ExportTemplate;

using IntegrationWizardField = PriraVik.Integration.Business.IntegrationWizardField;
using IntegrationWizardFields = PriraVik.Integration.Business.IntegrationWizardFields;

namespace PriraVik.Tests.DesktopFileTranslator
{
    /// <summary>
    /// The file translator's service run (078) and the Link field list (079).
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class TranslatorRunAndFieldListTests
    {
        private readonly SettingsFolderFixture _folder;

        public TranslatorRunAndFieldListTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        [Fact]
        public void TheServiceRunReadsTheInputFileAndWritesTheOutputFile()
        {
            string database = LocalDatabase.Create(_folder.Root, TranslateFileActionTests.SettingsFiles, TranslateFileActionTests.FileTranslations);
            IUnityContainer c = TranslateFileActionTests.Program();
            string subType = typeof(PriraVik.Desktop.File.Translator.Models.ImportFileTranslator).FullName;
            var import = new ImportMappingModel { SimpleImport = true };
            import.SimpleFileFormat = new SimpleImportFile { Delimiter = "|", Qualifier = "", ColumnHeaders = true };
            var export = new ExportTemplate { SimpleExport = true, Mappings = new List<ImportMapping> { TranslateFileActionTests.Column("Town", "City"), TranslateFileActionTests.Column("Contact", "Name") } };
            export.SimpleFileFormat = new SimpleExportFile { Delimiter = ";", Qualifier = "", ColumnHeaders = true };
            int translation = c.Resolve<IDataSourceTranslationProvider>().Insert(new TranslationItem
            {
                Name = "Contacts to towns",
                Description = "Each contact's town",
                ImportID = TranslateFileActionTests.Save(database, "Contacts in", import, subType),
                ExportID = TranslateFileActionTests.Save(database, "Towns out", export, subType),
                ImportDatasourceType = ExportType.Simple,
                ExportDatasourceType = ExportType.Simple
            });
            string input = Path.Combine(_folder.Root, "run-contacts.txt");
            File.WriteAllText(input, "Contact|Town\r\nAnn|Oslo\r\nBob|Rome\r\n");
            string folder = Path.Combine(_folder.Root, "run-out");
            Directory.CreateDirectory(folder);
            string output = folder + "\\towns.csv";

            c.Resolve<DataSourceTranslationService>().Run(new TranslationRunInformation { DatabaseID = translation, InputFile = input, OutputFile = output });

            // The export runs on a background worker.
            string[] written = null;
            for (int i = 0; i < 300 && (written == null || written.Length < 3); i++)
            {
                Thread.Sleep(100);
                try { written = File.ReadAllLines(output); } catch (IOException) { }
            }
            c.Resolve<IEventAggregator>().GetEvent<ExitApplicationNotification>().Publish("closing");
            Assert.Equal(new[] { "City;Name", "Oslo;Ann", "Rome;Bob" }, written);
        }

        [Fact]
        public void AFieldListLineWithSpacesAfterTheCommasGivesTheControlNameTrimmed()
        {
            string path = Paths.CoreLibraryPath + @"\IntgWizFlds.txt";
            File.WriteAllText(path, "Field, Description, Type, Control\r\nOrder.Customer.CompanyName, Company, System.String, TextBox\r\n");
            try
            {
                List<IntegrationWizardField> fields = IntegrationWizardFields.GetFields();

                IntegrationWizardField field = Assert.Single(fields);
                Assert.Equal("textbox", field.FieldType);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
