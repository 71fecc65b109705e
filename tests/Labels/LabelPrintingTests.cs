using System;
using System.IO;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.PrintServicesCore;
using PriraVik.Desktop.PrintServicesCore.Services;
using PriraVik.Label.PaperLabel;
using Unity;
using Xunit;

namespace PriraVik.Tests.Labels
{
    public class LabelPrintingTests
    {
        /// <summary>
        /// A label profile as PaperLabel.Save writes it. Items are left out: every item's colours
        /// are WPF colours (PresentationCore), which Mono lacks, so Save and item loading run only
        /// on Windows.
        /// </summary>
        [Theory]
        [InlineData("<LabelItems />")]
        [InlineData("<LabelItems></LabelItems>")]
        [InlineData("<LabelItems><NoSuchItem /></LabelItems>")]
        public void ProfileLoadsPrinterAndPageSetup(string items)
        {
            string file = Path.Combine(Path.GetTempPath(), "PTLProfile_" + Guid.NewGuid().ToString("N") + ".lbl");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<PaperLabel Printer=\"Zebra ZP450\" RotatePage=\"True\">\n" +
                "  <PageSize Width=\"8.5\" Height=\"14\" PageOrientation=\"Landscape\" DPI=\"203\" PaperSize=\"Legal\">\n" +
                "    <Margin Left=\"0.5\" Right=\"0.25\" Top=\"0\" Bottom=\"1\" />\n  </PageSize>\n  " + items + "\n</PaperLabel>");
            try
            {
                PaperLabel label = new PaperLabel();
                Assert.True(label.Load(file));
                Assert.Equal("Zebra ZP450", label.PrinterName);
                Assert.True(label.RotatePage);
                Assert.Equal(PaperSize.Legal, label.PageSize.PaperSize);
                Assert.Equal(PageOrientation.Landscape, label.PageSize.PageOrientation);
                Assert.Equal(14, label.PageSize.Height);
                Assert.Equal(203, label.PageSize.DPI);
                Assert.Equal(0.25, label.PageSize.Margin.Right);
                Assert.Equal(1, label.PageSize.Margin.Bottom);
                Assert.Empty(label.LabelItems);
                Assert.False(new PaperLabel().Load(file + ".missing"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The module registers the print plug-ins under their names, so the ResolveAll in
        /// PrintDocumentService finds them, and each document type reaches its plug-in: a ZPL label
        /// (.zplii, or a carrier's thermal label) goes to the raw ZPL printer.
        /// </summary>
        [Fact]
        public void PrintDocumentTypesReachTheirPlugIns()
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            new PrintServicesCoreModule(c).Initialize();

            var services = c.ResolveAll<IIndividualDocumentPrintService>().ToList();
            Func<PrintDocumentType, IIndividualDocumentPrintService> serviceFor = t => services.Single(s => s.SupportedFormat == t);

            Assert.IsType<PrintZPL>(serviceFor(PrintDocumentType.ZPL));
            // 028 types its Zebra labels Zpl.
            Assert.IsType<PrintZPL>(serviceFor(PrintDocumentType.Zpl));
            Assert.IsType<PrintXPS>(serviceFor(PrintDocumentType.XPS));
            Assert.IsType<PrintOXPS>(serviceFor(PrintDocumentType.OXPS));
            Assert.IsType<PrintRTF>(serviceFor(PrintDocumentType.RTF));
            Assert.DoesNotContain(services, s => s.SupportedFormat == PrintDocumentType.PDF);
        }
    }
}
