using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Desktop.Client.IntegrationWizard;
using PriraVik.Desktop.Integration.GUI.Actions;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.QuickCreateEvents;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.Link
{
    /// <summary>
    /// The quick-created "Shipment Import on Integration ID lost cursor" (012) over a CSV file,
    /// started by the shell's field event (008) for the shipping screen's order number field.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class LinkFieldImportTests
    {
        private class View : IEditMappingPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        private readonly SettingsFolderFixture _folder;

        public LinkFieldImportTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        /// <summary>The automation name of the shipping screen's order number box (F1).</summary>
        private static string OrderNumberField([CallerFilePath] string here = null)
        {
            string view = Path.Combine(Path.GetDirectoryName(here), "..", "..", "022_PriraVikDesktopShipping", "src", "Views", "ShippingView.xaml");
            XElement box = XDocument.Load(view).Descendants().First(e => (string)e.Attribute(XName.Get("Name", "http://schemas.microsoft.com/winfx/2006/xaml")) == "F1");
            return (string)box.Attribute("AutomationProperties.Name");
        }

        private static ImportMapping Map(string column, string destination)
        {
            var mapping = new ImportMapping { DestinationPath = destination, DestinationTypeString = typeof(string).ToString() };
            mapping.Source.MappedColumn.SourceColumnName = column;
            return mapping;
        }

        [Fact]
        public void TypingAnOrderNumberRunsTheQuickCreatedImportOfItsRow()
        {
            IUnityContainer c = LinkBatchTests.Program(new RecordingBatchProvider());
            LinkBatchTests.SaveProfile(c, _folder.Root);
            c.RegisterType<IEvent, PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Events.FieldActionEvent>("FldEvt-8B4C4FD29A963EE8B8C91845");
            c.RegisterType<IAction, IntegrationCallerActionFieldEvents>("CallIntegration_04152015");
            c.RegisterType<IEditMappingPopupView, View>();
            // What the engine hands the WPF dispatcher runs at once.
            c.RegisterInstance(PriraVik.Tests.ScreenJobs.Stand<IDispatcher>.Of(m => m.Args.OfType<Delegate>().First().DynamicInvoke()));
            c.RegisterType<PriraVik.Desktop.Integration.GUI.Services.IAdditionalDataService, PriraVik.Desktop.Integration.GUI.Services.AdditionalDataService>();
            c.RegisterInstance<IEditingEventType>(new EditingEventType());
            c.RegisterInstance<IIntegrationWizardEventCollection>(new IntegrationWizardEventCollection());
            c.Resolve<IIntegrationService>().Add(new IntegrationServiceItem { Description = "Shipping Import", IntegrationGroupingID = ShippingImport.ShippingGroupingID, IntegrationGUID = ShippingImport.ShippingGUID, ObjectType = typeof(Shipment), IntegrationMappingType = IntegrationImportExportType.Import, ProcessType = IntegrationProcessType.Integration });
            var fields = new IntegationInteractionService();
            c.RegisterInstance<IIntegrationInteractionService>(fields);
            var events = c.Resolve<IEventAggregator>();
            int profile = c.Resolve<IIntegrationProvider>().Insert(new PriraVik.Integration.Business.Integration { Name = "Orders", IntegrationType = IntegrationTypes.Integration });
            var engine = c.Resolve<IIntegrationWizardEngine>();
            c.RegisterInstance(engine);
            EditMappingPopupViewModel editor = null;
            events.GetEvent<OpenPopupWindow>().Subscribe(p => editor = p as EditMappingPopupViewModel, true);

            c.Resolve<ShippingImport>().CreateEventMapping(profile);
            // The mapping the editor saves: a CSV file, its columns named as the editor names them.
            string file = Path.Combine(_folder.Root, "orders.csv");
            File.WriteAllText(file, "Order;Company\r\nSO-1;Acme\r\nSO-2;Beta\r\n");
            var mapping = new IntegrationChildMapping
            {
                IntegrationParentID = profile,
                MappingUniqueID = editor.IntegrationUnqiueID,
                Description = "Shipment",
                MappingName = "Shipping Import",
                MappingType = PriraVik.Integration.Business.ImportExport.Import,
                MappingTypeGUID = ShippingImport.ShippingGUID,
                SimpleFileFormat = new SimpleImportFile { Enabled = true, Delimiter = ";", Qualifier = "", ColumnHeaders = true, DefaultFileName = file },
                Mapping = new IntegrationMappingTemplate()
            };
            mapping.Mapping.AdditionalDataFields.Add(new AdditionalField { Description = "Order", IntegrationKey = "IntegrationKey1_018779C2-D8679ADC64", IntegrationLookupKey = true, DataColumnMapping = "SimpleSource⇒Order" });
            mapping.Mapping.ImportMappings.Add(Map("SimpleSource⇒Order", "->IntegrationID"));
            mapping.Mapping.ImportMappings.Add(Map("SimpleSource⇒Company", "->Recipient->CompanyName"));
            c.Resolve<IIntegrationMappingProvider>().Insert(mapping);
            var asked = new List<string>();
            fields.GetFieldContentsEvent += e => { asked.Add(e.FieldName); if (e.FieldName == OrderNumberField()) e.FieldValue = "SO-2"; };
            var loaded = new ManualResetEventSlim();
            events.GetEvent<StatusDialogCanceled>().Subscribe(s => loaded.Set(), true);
            c.Resolve<ISelectedIntegration>().IsWizard = true;
            // The shell keeps its handler (its subscriptions hold it weakly).
            var handler = new IntegrationWizardHandler(events, c, null, null);
            List<object> imported;
            try
            {
                engine.SetIntegration(profile);
                Assert.True(loaded.Wait(20000));
                // The shell's lost focus event of the box the XAML names (its value is what was typed).
                events.GetEvent<IntegrationFieldLostFocus>().Publish(new FieldEventArgs { AutomationName = OrderNumberField(), FieldValue = "SO-2", FieldValuePopulated = true });
                Assert.Contains("Shipping_Shipment_IntegrationID", asked);
                // The lookup the Call Integration action then runs on its worker (it announces on
                // WPF's dispatcher, which Mono has not).
                imported = engine.GetObjects(new IntegrationWizardImport { SearchType = IntegrationWizardImport.LookupType.ID, IntegrationWizardGUID = ShippingImport.ShippingGUID, IntegrationWizardUniqueID = editor.IntegrationUnqiueID, LookupValue = "SO-2" });
            }
            finally
            {
                events.GetEvent<ExitApplicationNotification>().Publish("closing");
            }

            GC.KeepAlive(handler);
            var shipment = Assert.IsType<Shipment>(Assert.Single(imported));
            Assert.Equal("SO-2", shipment.IntegrationID);
            Assert.Equal("Beta", shipment.Recipient.CompanyName);
        }
    }
}
