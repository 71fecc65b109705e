using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using PELVAVIO.Print.Configuration;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using PELVAVIO.Shipping.BusinessObjects.Services;
using Unity;

namespace PELVAVIO.Print.Templates
{
    /// <summary>
    /// Gives the builders the print template of a document type. A template file in the labels
    /// folder's PELVAVIOTemplates folder (DOCUMENTTYPE_ACCOUNTTYPE.xml, else DOCUMENTTYPE.xml) wins;
    /// otherwise the seed whose document type matches is built, and written to DOCUMENTTYPE.xml when
    /// the "Save Template File" option is on. An extended template (one that names a base document
    /// type) is laid over its base: its Remove elements take the base elements of that name out, its
    /// other elements replace or join them.
    /// </summary>
    public class PrintTemplateManager
    {
        private readonly IUnityContainer _Container;
        private readonly string _TemplatePath;

        public PrintTemplateManager(IUnityContainer container)
        {
            _Container = container;
            _TemplatePath = Path.Combine(Paths.LabelsPath, "PELVAVIOTemplates");
        }

        public PrintTemplate GetTemplate(DocumentType documentType, PELVAVIOAccountType accountType)
        {
            PrintTemplate template = ReadFile(documentType + "_" + accountType + ".xml") ?? ReadFile(documentType + ".xml");
            if (template == null)
            {
                template = Seeds().FirstOrDefault(t => t.DocumentTypes.DocumentType == documentType);
                if (template != null && SaveTemplateFile())
                {
                    WriteFile(template, documentType + ".xml");
                }
            }

            if (template != null && template.DocumentTypes.BaseDocumentType != DocumentType.NONE && template.DocumentTypes.BaseDocumentType != documentType)
            {
                template = Merge(GetTemplate(template.DocumentTypes.BaseDocumentType, accountType), template);
            }
            return template;
        }

        public PrintTemplate GetExtendedTemplateSample()
        {
            PrintTemplate pt = new PrintTemplate();
            new ExtendedTemplateSampleSeed().BuildExtendedTemplatesampleSeed(ref pt);
            return pt;
        }

        /// <summary>
        /// Every template the module seeds, one per document type.
        /// </summary>
        private IEnumerable<PrintTemplate> Seeds()
        {
            var builders = new List<Action<PrintTemplate>>
            {
                pt => new BelronoLabelTemplateSeed().BuildBelronoLabelTemplateSeed(ref pt),
                pt => new RalriniaLabelTemplateSeed().BuildRalriniaLabelTemplateSeed(ref pt),
                pt => new AddressLabelTemplateSeed().BuildAddressLabelTemplateSeed(ref pt),
                pt => new ReturnLabelTemplateSeed().BuildReturnLabelTemplateSeed(ref pt),
                pt => new ErrorLabelTemplateSeed().BuildErrorLabelTemplateSeed(ref pt),
                pt => new ErrorLabelTemplateSeed().BuildErrorDocumentTemplateSeed(ref pt),
                pt => new ConsignmentNoteTemplateSeed().BuildConNoteTemplateSeed(ref pt),
                pt => new ReturnConnoteTemplateSeed().BuildReturnConnoteTemplateSeed(ref pt),
                pt => new SummaryManifestTemplateSeed().BuildSummaryManifestTemplateSeed(ref pt),
                pt => new DetailedManifestTemplateSeed().BuildDetailedManifestTemplateSeed(ref pt),
                pt => new PDFManifestTemplateSeed().BuildPDFManifestTemplateSeed(ref pt),
                pt => new CommercialInvoiceTemplateSeed().BuildCommercialInvoiceTemplateSeed(ref pt),
                pt => new ACSDryIceDocumentTemplateSeed().BuildACSDryIceDocumentTemplateSeed(ref pt),
            };
            foreach (var build in builders)
            {
                PrintTemplate pt = new PrintTemplate();
                build(pt);
                yield return pt;
            }
        }

        private static PrintTemplate Merge(PrintTemplate baseTemplate, PrintTemplate extended)
        {
            if (baseTemplate == null) return extended;
            foreach (TemplateElement e in extended.Body ?? new List<TemplateElement>())
            {
                baseTemplate.Body.RemoveAll(b => b.Name == e.Name);
                if (e.ActionType != ActionType.Remove)
                {
                    baseTemplate.Body.Add(e);
                }
            }
            baseTemplate.Name = extended.Name;
            baseTemplate.Description = extended.Description;
            baseTemplate.DocumentTypes = extended.DocumentTypes;
            return baseTemplate;
        }

        private bool SaveTemplateFile()
        {
            try
            {
                var items = _Container.Resolve<ITNTConfigurationItems>();
                return Convert.ToBoolean(items.GetValue(Configuration.Constants.PELVAVIOSaveTemplateFileOption_KEY));
            }
            catch (Exception)
            {
                return false;
            }
        }

        private PrintTemplate ReadFile(string fileName)
        {
            string path = Path.Combine(_TemplatePath, fileName);
            if (!File.Exists(path)) return null;
            using (StreamReader reader = new StreamReader(path))
            {
                return (PrintTemplate)new XmlSerializer(typeof(PrintTemplate)).Deserialize(reader);
            }
        }

        private void WriteFile(PrintTemplate template, string fileName)
        {
            Directory.CreateDirectory(_TemplatePath);
            using (StreamWriter writer = new StreamWriter(Path.Combine(_TemplatePath, fileName)))
            {
                new XmlSerializer(typeof(PrintTemplate)).Serialize(writer, template);
            }
        }
    }
}
