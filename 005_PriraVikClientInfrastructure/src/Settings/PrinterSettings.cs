/*
 * Declares and reads the machine-level printer configuration for the Printers settings module. The
 * constructors call Initialize, which registers every key with its display text, value type and a
 * typed initial value through AddItem. GetPrinters reads those keys back through GetSettingItem,
 * matches the stored queue names against the printers that the resolved IPrinters service lists as
 * installed, and builds one Printers object. Enum settings are stored as text and converted with
 * Enum.TryParse, falling back to a fixed value or the enum default. The nine PELVAVIO printers are
 * filled from their own keys first and then receive the generic report or label values through
 * SetIfUnSet.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using PriraVik.Logging;
using Unity;
using System;
using System.Printing;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Settings
{
    /// <summary>
    /// The PrinterSettings class contains methods for getting and setting
    /// settings information stored in the SettingItems table.
    /// </summary>
    public class PrinterSettings : BaseSettingClass
    {
        #region Settings Constants

        /// <summary>
        /// Becomes ModuleName in Initialize and is passed as the module argument of every AddItem
        /// call, so every key below is registered under this one module.
        /// </summary>
        public const string PrinterSettingsNames = "Printers";
        /// <summary>
        /// AddItem and GetSettingItem both receive the string value, not the constant name, so
        /// registration and lookup only agree because both sides use the same constant. Each Key_
        /// constant in this region is registered by exactly one AddItem call in Initialize.
        /// </summary>
        public const string Key_LabelPrinterThermalType = "LblThrmType_20151016";
        public const string Key_LabelPrinterPath = "LblPrtPath__20151016";
        public const string Key_LabelPrinterType = "LblPtrType_20151016";
        public const string Key_LabelOrientation = "LblPtrOrien_20151016";
        public const string Key_DGPrinterPath = "DgPtrPath_20151016";
        public const string Key_ReportPrinterPath = "RptPtrPath_20151016";
        public const string Key_BOLPrinterPath = "BOLPrinterPath_20151016";
        /// <summary>
        /// The SaveUNC keys hold save paths, which GetPrinters copies into the matching SaveUNCPath
        /// properties. The PrintPath keys further down hold print paths and go into the
        /// PrintUNCPath properties.
        /// </summary>
        public const string Key_BOLSaveUNC = "BOLUNCSave_20160122";
        public const string Key_ReportSaveUNC = "RPUNCSave_20160122";
        public const string Key_DGSaveUNC = "DGUNCSave_20160122";
        public const string Key_LabelSaveUNC = "LblSaveUNC_20160717";
        /// <summary>
        /// The PrintSaveType keys store a PrintSaveType name as text. GetPrinterSaveType turns that
        /// text back into the enum.
        /// </summary>
        public const string Key_BOLPrintSaveType = "BOLPtrSv_20160122";
        public const string Key_ReportPrintSaveType = "RptPtrSv_20160122";
        public const string Key_DGPrintSaveType = "DGPtrSv_20160122";
        public const string Key_CustomLabelsEnabled = "CustLblEnd_20151016";

        /// <summary>
        /// Read in GetPrinters inside a try block, so a failed lookup gives an empty AdobePath
        /// instead of an exception.
        /// </summary>
        public const string Key_AdobePath = "PrtAdobePath_20170425";
        public const string Key_LabelPrintSaveType = "LBLPtrSv_20170830";

        /// <summary>
        /// These four print-path keys are not in the Keys array. GetPrinters still reads all four
        /// and passes the report and label ones to SetIfUnSet.
        /// </summary>
        public const string Key_ReportPrintPath = "RptPtrPrintPath_20170830";
        public const string Key_BOLPrintPath = "BOLPtrPrintPath_20170830";
        public const string Key_DGPrintPath = "DGPtrPrintPath_20170830";
        public const string Key_LabelPrintPath = "LblPtrPrintPath_20170830";

        //new commerical pelvavio support
        public const string Key_PELVAVIO_RalriNiaPrinterQueueName = "PELVAVIORalriNiaPtrQueue_20200716";
        /// <summary>
        /// Each PELVAVIO group has four keys, for queue name, save UNC, output type and print UNC.
        /// GetPrinters copies each group into one ReportPrinter; this RalriNia group fills
        /// PELVAVIO_MedPackLabelPrinter.
        /// </summary>
        public const string Key_PELVAVIO_RalriNiaPrinterSaveUNC = "PELVAVIORalriNiaUNCSave_20200716";
        public const string Key_PELVAVIO_RalriNiaPrinterOutputType = "PELVAVIORalriNiaOutType_20200716";
        public const string Key_PELVAVIO_RalriNiaPrinterPrintUNC = "PELVAVIORalriNiaPtrPrintUNC_20200716";

        /// <summary>
        /// The CI group fills PELVAVIO_CommercialInvoicePrinter.
        /// </summary>
        public const string Key_PELVAVIO_CIPtrPrinterQueueName = "TNTCIPtrQueue_20200716";
        public const string Key_PELVAVIO_CIPtrPrinterSaveUNC = "TNTCIUNCSave_20200716";
        public const string Key_PELVAVIO_CIPtrPrinterOutputType = "TNTCIOutType_20200716";
        public const string Key_PELVAVIO_CIPtrPrinterPrintUNC = "TNTCIPtrPrintUNC_20200716";

        /// <summary>
        /// The CNote group fills PELVAVIO_ConsignmentNotePrinter.
        /// </summary>
        public const string Key_PELVAVIO_CNotePtrPrinterQueueName = "PELVAVIOCnotePtrQueue_20200716";
        public const string Key_PELVAVIO_CNotePtrPrinterSaveUNC = "PELVAVIOCnoteUNCSave_20200716";
        public const string Key_PELVAVIO_CNotePtrPrinterOutputType = "PELVAVIOCnoteOutType_20200716";
        public const string Key_PELVAVIO_CNotePtrPrinterPrintUNC = "PELVAVIOCnotePtrPrintUNC_20200716";

        /// <summary>
        /// The ACS group fills PELVAVIO_ACSPrinter.
        /// </summary>
        public const string Key_PELVAVIO_ACSPtrPrinterQueueName = "TNTACSPtrQueue_20200716";
        public const string Key_PELVAVIO_ACSPtrPrinterSaveUNC = "TNTACSUNCSave_20200716";
        public const string Key_PELVAVIO_ACSPtrPrinterOutputType = "TNTACSOutType_20200716";
        public const string Key_PELVAVIO_ACSPtrPrinterPrintUNC = "TNTACSPtrPrintUNC_20200716";

        /// <summary>
        /// The summary manifest group fills PELVAVIO_SummaryManifestPrinter.
        /// </summary>
        public const string Key_PELVAVIO_SummaryManifestPtrPrinterQueueName = "TNTSManiPtrQueue_20200716";
        public const string Key_PELVAVIO_SummaryManifestPtrPrinterSaveUNC = "TNTSManiUNCSave_20200716";
        public const string Key_PELVAVIO_SummaryManifestPtrPrinterOutputType = "TNTSManiOutType_20200716";
        public const string Key_PELVAVIO_SummaryManifestPtrPrinterPrintUNC = "TNTSManiPtrPrintUNC_20200716";

        /// <summary>
        /// The detailed manifest group fills PELVAVIO_DetailedManifestPrinter.
        /// </summary>
        public const string Key_PELVAVIO_DetailedManifestPtrPrinterQueueName = "TNTDManiPtrQueue_20200716";
        public const string Key_PELVAVIO_DetailedManifestPtrPrinterSaveUNC = "TNTDManiUNCSave_20200716";
        public const string Key_PELVAVIO_DetailedManifestPtrPrinterOutputType = "TNTDManiOutType_20200716";
        public const string Key_PELVAVIO_DetailedManifestPtrPrinterPrintUNC = "TNTDManiPtrPrintUNC_20200716";

        /// <summary>
        /// The PDF group fills PELVAVIO_PDFManifestPrinter.
        /// </summary>
        public const string Key_PELVAVIO_PDFPtrPrinterQueueName = "TNTPDFPtrQueue_20200716";
        public const string Key_PELVAVIO_PDFPtrPrinterSaveUNC = "TNTPDFUNCSave_20200716";
        public const string Key_PELVAVIO_PDFPtrPrinterOutputType = "TNTPDFOutType_20200716";
        public const string Key_PELVAVIO_PDFPtrPrinterPrintUNC = "TNTPDFPtrPrintUNC_20200716";

        /// <summary>
        /// The label groups have five keys, one more than the report groups, because a LabelPrinter
        /// also takes a LabelType. This group fills PELVAVIO_OutboudLabelPrinter.
        /// </summary>
        public const string Key_PELVAVIO_LabelPath = "PELVAVIOLblPrtPath_20200720";
        public const string Key_PELVAVIO_LabelType = "PELVAVIOLblPtrType_20200720";
        public const string Key_PELVAVIO_LabelPrintSaveType = "TNTLBLPTrSvae_20200720";
        public const string Key_PELVAVIO_LabelPrintPath = "PELVAVIOLblPtrPrintPath_20200720";
        public const string Key_PELVAVIO_LabelSaveUNC = "PELVAVIOLblPtrUNC_20200720";

        /// <summary>
        /// This return-label group fills PELVAVIO_ReturnLabelPrinter and has the same five-key
        /// shape as the outbound label group.
        /// </summary>
        public const string Key_PELVAVIO_ReturnLabelPath = "TNTRT_LblPrtPath_20200720";
        public const string Key_PELVAVIO_ReturnLabelType = "TNTRT_LblPtrType_20200720";
        public const string Key_PELVAVIO_ReturnLabelPrintSaveType = "TNTRT_LBLPTrSvae_20200720";
        public const string Key_PELVAVIO_ReturnLabelPrintPath = "TNTRT_LblPtrPrintPath_20200720";
        public const string Key_PELVAVIO_ReturnLabelSaveUNC = "TNTRT_LblPtrUNC_20200720";


        #endregion

        /// <summary>
        /// Creates a new PrinterSettings object.
        /// </summary>
        public PrinterSettings(ISettingsProvider provider, IUnityContainer container)
        {
            // Registration runs before this constructor assigns SettingsProvider and Container.
            Initialize();
            SettingsProvider = provider;
            Container = container;

            // Both constructors set this flag after registration.
            CustomSetupScreen = true;
        }

        /// <summary>
        /// This overload assigns only Container, so SettingsProvider keeps whatever value the base
        /// class gives it. GetPrinters still resolves IPrinters through Container.
        /// </summary>
        public PrinterSettings(IUnityContainer container)
        {
            Initialize();
            Container = container;

            CustomSetupScreen = true;
        }


        /// <summary>
        /// Sets the module properties and then registers all 59 keys. Every item is added at
        /// SettingsImplementationLevel.Machine. Enum-typed items pass the enum type plus an empty
        /// string array, false and true. String and bool items use the shorter overload.
        /// </summary>
        public void Initialize()
        {
            ModuleName = PrinterSettingsNames;
            // The collection is not encrypted. GlobalSettings is turned off, which matches the
            // Machine level that every item uses.
            EncryptedCollection = false;
            GlobalSettings = false;

            // Keys holds only eight of the registered keys: the custom-label flag, the label queue
            // name, printer type, orientation and thermal type, and the DG, report and BOL queue
            // names. Every other key is known to the base class only through AddItem.
            Keys = new string[] { 
                Key_CustomLabelsEnabled,
                Key_LabelPrinterPath, 
                Key_LabelPrinterType, 
                Key_DGPrinterPath, Key_ReportPrinterPath, 
                Key_LabelOrientation, 
                Key_LabelPrinterThermalType,
                Key_BOLPrinterPath
            };

            // Registered with ThermalLabelType.ZPL. GetPrinters and GetLabelTheremalType, however,
            // start from default(ThermalLabelType), not from ZPL.
            AddItem(Key_LabelPrinterThermalType, "Thermal Label Type",
                ModuleName, false, ThermalLabelType.ZPL,
                "", SettingsImplementationLevel.Machine, typeof(ThermalLabelType), new string[] { }, false, true);

            // The ThermalLabelUNC value here is the same value that GetPrinters and
            // GetLabelFormatType use as their starting point for label printer types.
            AddItem(Key_LabelPrinterType, "Label Printer Type",
               ModuleName, false, LabelPrinterTypes.ThermalLabelUNC,
               "", SettingsImplementationLevel.Machine, typeof(LabelPrinterTypes), new string[] { }, false, true);

            // String queue names start empty. GetPrinters reads this one without a null fallback
            // before comparing it with installed printer names.
            AddItem(Key_LabelPrinterPath, "Label Queue Name", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            // PortaitLeft_GroundEagle is also the starting value GetPrinters uses when it parses
            // the stored orientation.
            AddItem(Key_LabelOrientation, "Label Orientation",
               ModuleName, false, ThermalLabelOrientation.PortaitLeft_GroundEagle,
               "", SettingsImplementationLevel.Machine, typeof(ThermalLabelOrientation), new string[] { }, false, true);

            AddItem(Key_LabelSaveUNC, "Label Save UNC Path", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));

            // The bool starts as false, the same value GetPrinters assigns when reading ValueBool
            // throws.
            AddItem(Key_CustomLabelsEnabled, "Custom Label UNC Enabled", ModuleName, false, false,
               "", SettingsImplementationLevel.Machine, typeof(bool));

            // The report, BOL and DG queue names are compared exactly against PrinterFullName of
            // each installed printer in GetPrinters.
            AddItem(Key_ReportPrinterPath, "RptPtr Queue Name", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));

            AddItem(Key_BOLPrinterPath, "BOL Queue Name", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));

            AddItem(Key_DGPrinterPath, "DG  Queue Name", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));



            // All four save-or-print items start at PrintSaveType.CustomerSetting. They are stored
            // as enum text and read back through GetPrinterSaveType.
            AddItem(Key_BOLPrintSaveType, "Freight BOL Save or Print",
               ModuleName, false, PrintSaveType.CustomerSetting,
               "", SettingsImplementationLevel.Machine, typeof(PriraVik.BusinessObjects.Enums.PrintSaveType), new string[] { }, false, true);
            AddItem(Key_ReportPrintSaveType, "Report Save or Print",
               ModuleName, false, PrintSaveType.CustomerSetting,
               "", SettingsImplementationLevel.Machine, typeof(PriraVik.BusinessObjects.Enums.PrintSaveType), new string[] { }, false, true);
            AddItem(Key_DGPrintSaveType, "DG Save or Print",
               ModuleName, false, PrintSaveType.CustomerSetting,
               "", SettingsImplementationLevel.Machine, typeof(PriraVik.BusinessObjects.Enums.PrintSaveType), new string[] { }, false, true);
            AddItem(Key_LabelPrintSaveType, "LBL Save or Print",
               ModuleName, false, PrintSaveType.CustomerSetting,
               "", SettingsImplementationLevel.Machine, typeof(PriraVik.BusinessObjects.Enums.PrintSaveType), new string[] { }, false, true);

            // A plain string item. GetPrinters guards its lookup with try/catch, unlike most other
            // string reads.
            AddItem(Key_AdobePath, "Adobe PDF Path",
               ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));


            // Save paths for BOL, DG and report output. GetPrinters copies them unchanged into
            // BOLSaveUNCPath, DGSaveUNCPath and ReportSaveUNCPath.
            AddItem(Key_BOLSaveUNC, "Freight BOL Save UNC Path", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_DGSaveUNC, "DG Save UNC Path", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_ReportSaveUNC, "Report Save UNC Path", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));

            // Print paths for report, BOL, DG and label output. The report and label values later
            // feed SetIfUnSet for the PELVAVIO printers.
            AddItem(Key_ReportPrintPath, "Report Print UNC", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_BOLPrintPath, "BOL Print UNC", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_DGPrintPath, "DG Print UNC", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_LabelPrintPath, "Label Print UNC", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));

            // First of seven four-item PELVAVIO report groups, each registering a queue name, save
            // path, print path and output type.
            AddItem(Key_PELVAVIO_RalriNiaPrinterQueueName, "PELVAVIORalriNia Queue Name", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_RalriNiaPrinterSaveUNC, "PELVAVIORalriNia Save UNC Path", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_RalriNiaPrinterPrintUNC, "PELVAVIOMedPakc Print UNC", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            // Output type items use the same PrintSaveType registration shape as the generic
            // save-or-print items above.
            AddItem(Key_PELVAVIO_RalriNiaPrinterOutputType, "PELVAVIORalriNia Save or Print",
               ModuleName, false, PrintSaveType.CustomerSetting,
               "", SettingsImplementationLevel.Machine, typeof(PriraVik.BusinessObjects.Enums.PrintSaveType), new string[] { }, false, true);

            // CI group, read into PELVAVIO_CommercialInvoicePrinter.
            AddItem(Key_PELVAVIO_CIPtrPrinterQueueName, "PELVAVIO CI Queue Name", ModuleName, false, "",
              "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_CIPtrPrinterSaveUNC, "PELVAVIO CI Save UNC Path", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_CIPtrPrinterPrintUNC, "PELVAVIO CI Print UNC", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_CIPtrPrinterOutputType, "PELVAVIO CI Save or Print",
               ModuleName, false, PrintSaveType.CustomerSetting,
               "", SettingsImplementationLevel.Machine, typeof(PriraVik.BusinessObjects.Enums.PrintSaveType), new string[] { }, false, true);

            // CNote group, read into PELVAVIO_ConsignmentNotePrinter.
            AddItem(Key_PELVAVIO_CNotePtrPrinterQueueName, "PELVAVIO CNote Queue Name", ModuleName, false, "",
              "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_CNotePtrPrinterSaveUNC, "PELVAVIO CNote Save UNC Path", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_CNotePtrPrinterPrintUNC, "PELVAVIO CNote Print UNC", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_CNotePtrPrinterOutputType, "PELVAVIO CNote Save or Print",
               ModuleName, false, PrintSaveType.CustomerSetting,
               "", SettingsImplementationLevel.Machine, typeof(PriraVik.BusinessObjects.Enums.PrintSaveType), new string[] { }, false, true);

            // ACS group, read into PELVAVIO_ACSPrinter.
            AddItem(Key_PELVAVIO_ACSPtrPrinterQueueName, "PELVAVIO ACS Queue Name", ModuleName, false, "",
             "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_ACSPtrPrinterSaveUNC, "PELVAVIO ACS Save UNC Path", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_ACSPtrPrinterPrintUNC, "PELVAVIO ACS Print UNC", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_ACSPtrPrinterOutputType, "PELVAVIO ACS Save or Print",
               ModuleName, false, PrintSaveType.CustomerSetting,
               "", SettingsImplementationLevel.Machine, typeof(PriraVik.BusinessObjects.Enums.PrintSaveType), new string[] { }, false, true);

            // Summary manifest group, read into PELVAVIO_SummaryManifestPrinter.
            AddItem(Key_PELVAVIO_SummaryManifestPtrPrinterQueueName, "PELVAVIO SummaryManifest Queue Name", ModuleName, false, "",
           "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_SummaryManifestPtrPrinterSaveUNC, "PELVAVIO SummaryManifest Save UNC Path", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_SummaryManifestPtrPrinterPrintUNC, "PELVAVIO SummaryManifest Print UNC", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_SummaryManifestPtrPrinterOutputType, "PELVAVIO SummaryManifest Save or Print",
               ModuleName, false, PrintSaveType.CustomerSetting,
               "", SettingsImplementationLevel.Machine, typeof(PriraVik.BusinessObjects.Enums.PrintSaveType), new string[] { }, false, true);

            // Detailed manifest group, read into PELVAVIO_DetailedManifestPrinter.
            AddItem(Key_PELVAVIO_DetailedManifestPtrPrinterQueueName, "PELVAVIO Detailed Manifest Queue Name", ModuleName, false, "",
           "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_DetailedManifestPtrPrinterSaveUNC, "PELVAVIO Detailed Manifest Save UNC Path", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_DetailedManifestPtrPrinterPrintUNC, "PELVAVIO Detailed Manifest Print UNC", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_DetailedManifestPtrPrinterOutputType, "PELVAVIO Detailed Manifest Save or Print",
               ModuleName, false, PrintSaveType.CustomerSetting,
               "", SettingsImplementationLevel.Machine, typeof(PriraVik.BusinessObjects.Enums.PrintSaveType), new string[] { }, false, true);

            // PDF group, read into PELVAVIO_PDFManifestPrinter.
            AddItem(Key_PELVAVIO_PDFPtrPrinterQueueName, "PELVAVIO PDF Queue Name", ModuleName, false, "",
          "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_PDFPtrPrinterSaveUNC, "PELVAVIO PDF Save UNC Path", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_PDFPtrPrinterPrintUNC, "PELVAVIO PDF Print UNC", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_PDFPtrPrinterOutputType, "PELVAVIO PDF Save or Print",
               ModuleName, false, PrintSaveType.CustomerSetting,
               "", SettingsImplementationLevel.Machine, typeof(PriraVik.BusinessObjects.Enums.PrintSaveType), new string[] { }, false, true);


            // The outbound label group adds a LabelPrinterTypes item starting at ThermalLabelUNC,
            // which GetLabelFormatType reads back.
            AddItem(Key_PELVAVIO_LabelType, "TNTLBL Printer Type",
                ModuleName, false, LabelPrinterTypes.ThermalLabelUNC,
               "", SettingsImplementationLevel.Machine, typeof(LabelPrinterTypes), new string[] { }, false, true);
            AddItem(Key_PELVAVIO_LabelPath, "TNTLBL Queue Name", ModuleName, false, "",
              "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_LabelSaveUNC, " TNTLBLSave UNC Path", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_LabelPrintSaveType, "TNTLBLLBL Save or Print",
               ModuleName, false, PrintSaveType.CustomerSetting,
               "", SettingsImplementationLevel.Machine, typeof(PriraVik.BusinessObjects.Enums.PrintSaveType), new string[] { }, false, true);
            AddItem(Key_PELVAVIO_LabelPrintPath, "TNTLBLLabel Print UNC", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));

            // The return label group mirrors the outbound label group, item for item.
            AddItem(Key_PELVAVIO_ReturnLabelType, "PELVAVIO RtrnLBL Printer Type",
                ModuleName, false, LabelPrinterTypes.ThermalLabelUNC,
               "", SettingsImplementationLevel.Machine, typeof(LabelPrinterTypes), new string[] { }, false, true);
            AddItem(Key_PELVAVIO_ReturnLabelPath, "PELVAVIO RtrnLBL Queue Name", ModuleName, false, "",
              "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_ReturnLabelSaveUNC, " PELVAVIO RtrnLBLSave UNC Path", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
            AddItem(Key_PELVAVIO_ReturnLabelPrintSaveType, "PELVAVIO RtrnLBL Save or Print",
               ModuleName, false, PrintSaveType.CustomerSetting,
               "", SettingsImplementationLevel.Machine, typeof(PriraVik.BusinessObjects.Enums.PrintSaveType), new string[] { }, false, true);
            AddItem(Key_PELVAVIO_ReturnLabelPrintPath, "PELVAVIO RtrnLBL Print UNC", ModuleName, false, "",
               "", SettingsImplementationLevel.Machine, typeof(string));
        }

        /// <summary>
        /// Collects Printer setting items and returns a printers class
        /// </summary>
        public Printers GetPrinters()
        {
            #region settings collection
            // Both constructors assign Container, so this resolution depends only on IPrinters
            // being registered in that container. The same service instance is shared by every
            // SetPrinter, GetQueue and SetIfUnSet call below.
            var pService = Container.Resolve<IPrinters>();
            // The object is built fresh on every call, so repeated calls reread all settings and
            // rescan installed printers.
            Printers temp = new Printers();
            try
            {
                // Any exception from the lookup or from ValueBool is swallowed, and the flag falls
                // back to false.
                temp.CustomLabelUNCEnabled = GetSettingItem(Key_CustomLabelsEnabled).ValueBool;
            }
            catch (Exception)
            {
                temp.CustomLabelUNCEnabled = false;
            }
            try
            {
                temp.AdobePath = GetSettingItem(Key_AdobePath).Value;
            }
            catch (Exception)
            {
                temp.AdobePath = "";
            }

            // Unlike the PELVAVIO reads, these four queue names have no null fallback. A null name
            // never equals a non-null PrinterFullName in the loop below, so that printer's queue
            // is simply left unassigned.
            temp.LabelPrinterQueueName = GetSettingItem(Key_LabelPrinterPath).Value;
            temp.ReportPrinterQueueName = GetSettingItem(Key_ReportPrinterPath).Value;
            temp.DGPrinterQueueName = GetSettingItem(Key_DGPrinterPath).Value;
            temp.BOLPrinterQueueName = GetSettingItem(Key_BOLPrinterPath).Value;

            #endregion

            // Seven printers are ReportPrinter instances and two, the outbound and return label
            // printers, are LabelPrinter instances. All nine must exist before their properties
            // are assigned.
            temp.PELVAVIO_ACSPrinter = new Client.Infrastructure.Settings.ReportPrinter();
            temp.PELVAVIO_CommercialInvoicePrinter = new Client.Infrastructure.Settings.ReportPrinter();
            temp.PELVAVIO_ConsignmentNotePrinter = new Client.Infrastructure.Settings.ReportPrinter();
            temp.PELVAVIO_DetailedManifestPrinter = new Client.Infrastructure.Settings.ReportPrinter();
            temp.PELVAVIO_MedPackLabelPrinter = new Client.Infrastructure.Settings.ReportPrinter();
            temp.PELVAVIO_OutboudLabelPrinter = new Client.Infrastructure.Settings.LabelPrinter();
            temp.PELVAVIO_PDFManifestPrinter = new Client.Infrastructure.Settings.ReportPrinter();
            temp.PELVAVIO_ReturnLabelPrinter = new Client.Infrastructure.Settings.LabelPrinter();
            temp.PELVAVIO_SummaryManifestPrinter = new Client.Infrastructure.Settings.ReportPrinter();

            // The ?? "" turns a null stored value into an empty string, so these string properties
            // are never null after this block.
            temp.PELVAVIO_ACSPrinter.QueueName = GetSettingItem(Key_PELVAVIO_ACSPtrPrinterQueueName).Value ?? "";
            temp.PELVAVIO_ACSPrinter.PrinterUNC = GetSettingItem(Key_PELVAVIO_ACSPtrPrinterPrintUNC).Value ?? "";
            // GetPrinterSaveType returns default(PrintSaveType) for an empty or unparseable stored
            // value instead of throwing.
            temp.PELVAVIO_ACSPrinter.SavePrintType = GetPrinterSaveType(Key_PELVAVIO_ACSPtrPrinterOutputType);
            temp.PELVAVIO_ACSPrinter.SaveUNCPath = GetSettingItem(Key_PELVAVIO_ACSPtrPrinterSaveUNC).Value ?? "";

            temp.PELVAVIO_CommercialInvoicePrinter.QueueName = GetSettingItem(Key_PELVAVIO_CIPtrPrinterQueueName).Value ?? "";
            temp.PELVAVIO_CommercialInvoicePrinter.PrinterUNC = GetSettingItem(Key_PELVAVIO_CIPtrPrinterPrintUNC).Value ?? "";
            temp.PELVAVIO_CommercialInvoicePrinter.SavePrintType = GetPrinterSaveType(Key_PELVAVIO_CIPtrPrinterOutputType);
            temp.PELVAVIO_CommercialInvoicePrinter.SaveUNCPath = GetSettingItem(Key_PELVAVIO_CIPtrPrinterSaveUNC).Value ?? "";

            temp.PELVAVIO_ConsignmentNotePrinter.QueueName = GetSettingItem(Key_PELVAVIO_CNotePtrPrinterQueueName).Value ?? "";
            temp.PELVAVIO_ConsignmentNotePrinter.PrinterUNC = GetSettingItem(Key_PELVAVIO_CNotePtrPrinterPrintUNC).Value ?? "";
            temp.PELVAVIO_ConsignmentNotePrinter.SavePrintType = GetPrinterSaveType(Key_PELVAVIO_CNotePtrPrinterOutputType);
            temp.PELVAVIO_ConsignmentNotePrinter.SaveUNCPath = GetSettingItem(Key_PELVAVIO_CNotePtrPrinterSaveUNC).Value ?? "";

            temp.PELVAVIO_DetailedManifestPrinter.QueueName = GetSettingItem(Key_PELVAVIO_DetailedManifestPtrPrinterQueueName).Value ?? "";
            temp.PELVAVIO_DetailedManifestPrinter.PrinterUNC = GetSettingItem(Key_PELVAVIO_DetailedManifestPtrPrinterPrintUNC).Value ?? "";
            temp.PELVAVIO_DetailedManifestPrinter.SavePrintType = GetPrinterSaveType(Key_PELVAVIO_DetailedManifestPtrPrinterOutputType);
            temp.PELVAVIO_DetailedManifestPrinter.SaveUNCPath = GetSettingItem(Key_PELVAVIO_DetailedManifestPtrPrinterSaveUNC).Value ?? "";

            temp.PELVAVIO_MedPackLabelPrinter.QueueName = GetSettingItem(Key_PELVAVIO_RalriNiaPrinterQueueName).Value ?? "";
            temp.PELVAVIO_MedPackLabelPrinter.PrinterUNC = GetSettingItem(Key_PELVAVIO_RalriNiaPrinterPrintUNC).Value ?? "";
            temp.PELVAVIO_MedPackLabelPrinter.SavePrintType = GetPrinterSaveType(Key_PELVAVIO_RalriNiaPrinterOutputType);
            temp.PELVAVIO_MedPackLabelPrinter.SaveUNCPath = GetSettingItem(Key_PELVAVIO_RalriNiaPrinterSaveUNC).Value ?? "";

            temp.PELVAVIO_PDFManifestPrinter.QueueName = GetSettingItem(Key_PELVAVIO_PDFPtrPrinterQueueName).Value ?? "";
            temp.PELVAVIO_PDFManifestPrinter.PrinterUNC = GetSettingItem(Key_PELVAVIO_PDFPtrPrinterPrintUNC).Value ?? "";
            temp.PELVAVIO_PDFManifestPrinter.SavePrintType = GetPrinterSaveType(Key_PELVAVIO_PDFPtrPrinterOutputType);
            temp.PELVAVIO_PDFManifestPrinter.SaveUNCPath = GetSettingItem(Key_PELVAVIO_PDFPtrPrinterSaveUNC).Value ?? "";

            temp.PELVAVIO_SummaryManifestPrinter.QueueName = GetSettingItem(Key_PELVAVIO_SummaryManifestPtrPrinterQueueName).Value ?? "";
            temp.PELVAVIO_SummaryManifestPrinter.PrinterUNC = GetSettingItem(Key_PELVAVIO_SummaryManifestPtrPrinterPrintUNC).Value ?? "";
            temp.PELVAVIO_SummaryManifestPrinter.SavePrintType = GetPrinterSaveType(Key_PELVAVIO_SummaryManifestPtrPrinterOutputType);
            temp.PELVAVIO_SummaryManifestPrinter.SaveUNCPath = GetSettingItem(Key_PELVAVIO_SummaryManifestPtrPrinterSaveUNC).Value ?? "";

            // The label printers take the same four values as the report printers, read from the
            // label-specific keys.
            temp.PELVAVIO_OutboudLabelPrinter.QueueName = GetSettingItem(Key_PELVAVIO_LabelPath).Value ?? "";
            temp.PELVAVIO_OutboudLabelPrinter.PrinterUNC = GetSettingItem(Key_PELVAVIO_LabelPrintPath).Value ?? "";
            temp.PELVAVIO_OutboudLabelPrinter.SavePrintType = GetPrinterSaveType(Key_PELVAVIO_LabelPrintSaveType);
            temp.PELVAVIO_OutboudLabelPrinter.SaveUNCPath = GetSettingItem(Key_PELVAVIO_LabelSaveUNC).Value ?? "";
            // The extra LabelType comes from GetLabelFormatType, which falls back to
            // ThermalLabelUNC if the lookup throws.
            temp.PELVAVIO_OutboudLabelPrinter.LabelType = GetLabelFormatType(Key_PELVAVIO_LabelType);

            temp.PELVAVIO_ReturnLabelPrinter.QueueName = GetSettingItem(Key_PELVAVIO_ReturnLabelPath).Value ?? "";
            temp.PELVAVIO_ReturnLabelPrinter.PrinterUNC = GetSettingItem(Key_PELVAVIO_ReturnLabelPrintPath).Value ?? "";
            temp.PELVAVIO_ReturnLabelPrinter.SavePrintType = GetPrinterSaveType(Key_PELVAVIO_ReturnLabelPrintSaveType);
            temp.PELVAVIO_ReturnLabelPrinter.SaveUNCPath = GetSettingItem(Key_PELVAVIO_ReturnLabelSaveUNC).Value ?? "";
            temp.PELVAVIO_ReturnLabelPrinter.LabelType = GetLabelFormatType(Key_PELVAVIO_ReturnLabelType);

            // Each printer receives the printer service only after all of its fields from this
            // settings module have been assigned.
            temp.PELVAVIO_ACSPrinter.SetPrinter(pService);
            temp.PELVAVIO_CommercialInvoicePrinter.SetPrinter(pService);
            temp.PELVAVIO_ConsignmentNotePrinter.SetPrinter(pService);
            temp.PELVAVIO_DetailedManifestPrinter.SetPrinter(pService);
            temp.PELVAVIO_MedPackLabelPrinter.SetPrinter(pService);
            temp.PELVAVIO_OutboudLabelPrinter.SetPrinter(pService);
            temp.PELVAVIO_PDFManifestPrinter.SetPrinter(pService);
            temp.PELVAVIO_ReturnLabelPrinter.SetPrinter(pService);
            temp.PELVAVIO_SummaryManifestPrinter.SetPrinter(pService);

            // The four checks are independent: one installed printer can satisfy several of them.
            // If two installed printers share a full name, the later one in InstalledPrinters
            // overwrites the earlier match.
            foreach (PrinterItem prt in pService.InstalledPrinters)
            {
                // The comparison is exact and case-sensitive string equality. For example, a
                // stored name that differs from PrinterFullName only in letter case does not
                // match, and LabelPrinterQueue stays unassigned.
                if (prt.PrinterFullName == temp.LabelPrinterQueueName)
                {
                    temp.LabelPrinterQueue = pService.GetQueue(prt);
                    // The UNC is copied only for shared printers. For a local, unshared printer
                    // the queue is set but LabelPrinterUNC is not assigned here.
                    if (prt.Shared)
                        temp.LabelPrinterUNC = prt.UNC;
                }

                if (prt.PrinterFullName == temp.ReportPrinterQueueName)
                {
                    temp.ReportPrinterQueue = pService.GetQueue(prt);
                    if (prt.Shared)
                        temp.ReportPrinterPath = prt.UNC;
                }
                if (prt.PrinterFullName == temp.DGPrinterQueueName)
                {
                    temp.DGPrinterQueue = pService.GetQueue(prt);
                    if (prt.Shared)
                        temp.DGPrinterPath = prt.UNC;
                }
                if (prt.PrinterFullName == temp.BOLPrinterQueueName)
                {
                    temp.BOLPrinterQueue = pService.GetQueue(prt);
                    if (prt.Shared)
                        temp.BOLPrinterPath = prt.UNC;
                }
            }

            // These three types are fixed to PDF without reading any setting.
            temp.DGPrinterType = PaperPrinterType.PDF;
            temp.ReportPrinterType = PaperPrinterType.PDF;
            temp.BOLPrinterType = PaperPrinterType.PDF;

            // Print and save paths are copied as stored, with no null fallback. They must be read
            // before the SetIfUnSet calls at the end, which pass them on.
            temp.ReportPrintUNCPath = GetSettingItem(Key_ReportPrintPath).Value;
            temp.BOLPrintUNCPath = GetSettingItem(Key_BOLPrintPath).Value;
            temp.DGPrintUNCPath = GetSettingItem(Key_DGPrintPath).Value;
            temp.LabelPrintUNCPath = GetSettingItem(Key_LabelPrintPath).Value;

            temp.BOLSaveUNCPath = GetSettingItem(Key_BOLSaveUNC).Value;
            temp.DGSaveUNCPath = GetSettingItem(Key_DGSaveUNC).Value;
            temp.ReportSaveUNCPath = GetSettingItem(Key_ReportSaveUNC).Value;
            temp.LabelSaveUNCPath = GetSettingItem(Key_LabelSaveUNC).Value;

            // All four generic save-or-print types go through GetPrinterSaveType, so each is
            // default(PrintSaveType) when nothing usable is stored.
            temp.LabelSavePrintType = GetPrinterSaveType(Key_LabelPrintSaveType);
            temp.BOLSavePrintType = GetPrinterSaveType(Key_BOLPrintSaveType);
            temp.DGSavePrintType = GetPrinterSaveType(Key_DGPrintSaveType);
            temp.ReportSavePrintType = GetPrinterSaveType(Key_ReportPrintSaveType);

            // The starting value survives only if the lookup throws. When parsing fails,
            // Enum.TryParse sets its out argument to default(ThermalLabelOrientation), not to this
            // value.
            var t = ThermalLabelOrientation.PortaitLeft_GroundEagle;
            try
            {
                // The two-argument Enum.TryParse matches member names case-sensitively, and it
                // also accepts numeric text such as "2" even when no member has that value.
                Enum.TryParse(GetSettingItem(Key_LabelOrientation).Value, out t);
            }
            catch (Exception)
            {
            }
            temp.LabelOrientation = t;
            // The thermal type falls back to default(ThermalLabelType), not to the ZPL value
            // registered in Initialize.
            var x = default(ThermalLabelType);
            try
            {
                Enum.TryParse(GetSettingItem(Key_LabelPrinterThermalType).Value, out x);
            }
            catch (Exception)
            {

            }
            temp.LabelType = x;

            // As with the orientation, ThermalLabelUNC remains only if the lookup throws; a failed
            // parse yields default(LabelPrinterTypes).
            var tran = LabelPrinterTypes.ThermalLabelUNC;
            try
            {
                Enum.TryParse(GetSettingItem(Key_LabelPrinterType).Value, out tran);
            }
            catch (Exception)
            {

            }
            temp.LabelPrinterType = tran;

            // The seven report-style printers each receive the generic report queue name, save
            // path, print path and save/print type. These calls must come after those values are
            // read above, or they would receive unassigned values.
            temp.PELVAVIO_ACSPrinter.SetIfUnSet(temp.ReportPrinterQueueName, temp.ReportSaveUNCPath, temp.ReportPrintUNCPath, temp.ReportSavePrintType, pService);
            temp.PELVAVIO_CommercialInvoicePrinter.SetIfUnSet(temp.ReportPrinterQueueName, temp.ReportSaveUNCPath, temp.ReportPrintUNCPath, temp.ReportSavePrintType, pService);
            temp.PELVAVIO_ConsignmentNotePrinter.SetIfUnSet(temp.ReportPrinterQueueName, temp.ReportSaveUNCPath, temp.ReportPrintUNCPath, temp.ReportSavePrintType, pService);
            temp.PELVAVIO_DetailedManifestPrinter.SetIfUnSet(temp.ReportPrinterQueueName, temp.ReportSaveUNCPath, temp.ReportPrintUNCPath, temp.ReportSavePrintType, pService);
            temp.PELVAVIO_MedPackLabelPrinter.SetIfUnSet(temp.ReportPrinterQueueName, temp.ReportSaveUNCPath, temp.ReportPrintUNCPath, temp.ReportSavePrintType, pService);
            temp.PELVAVIO_PDFManifestPrinter.SetIfUnSet(temp.ReportPrinterQueueName, temp.ReportSaveUNCPath, temp.ReportPrintUNCPath, temp.ReportSavePrintType, pService);
            temp.PELVAVIO_SummaryManifestPrinter.SetIfUnSet(temp.ReportPrinterQueueName, temp.ReportSaveUNCPath, temp.ReportPrintUNCPath, temp.ReportSavePrintType, pService);
            // The two label printers receive the generic label values plus LabelPrinterType, which
            // is why this step comes after the label type parse at 469.
            temp.PELVAVIO_OutboudLabelPrinter.SetIfUnSet(temp.LabelPrinterQueueName, temp.LabelSaveUNCPath, temp.LabelPrintUNCPath, temp.LabelSavePrintType, temp.LabelPrinterType, pService);
            temp.PELVAVIO_ReturnLabelPrinter.SetIfUnSet(temp.LabelPrinterQueueName, temp.LabelSaveUNCPath, temp.LabelPrintUNCPath, temp.LabelSavePrintType, temp.LabelPrinterType, pService);

            // The caller gets a fully populated object. No field of the returned Printers is
            // cached in this class.
            return temp;
        }

        /// <summary>
        /// Reads a stored LabelPrinterTypes name for the given key. The try/catch covers only the
        /// lookup, because Enum.TryParse itself does not throw on null or bad text.
        /// </summary>
        private PriraVik.BusinessObjects.LabelPrinterTypes GetLabelFormatType(string key)
        {
            LabelPrinterTypes x = LabelPrinterTypes.ThermalLabelUNC;
            try
            {
                // On a failed parse, x becomes default(LabelPrinterTypes). ThermalLabelUNC is
                // therefore returned only when the lookup throws before parsing.
                Enum.TryParse(GetSettingItem(key).Value, out x);
            }
            catch (Exception)
            {
            }
            return x;
        }
        /// <summary>
        /// Same pattern as GetLabelFormatType for ThermalLabelType. Every failure path, whether an
        /// exception or a failed parse, returns default(ThermalLabelType).
        /// </summary>
        private PriraVik.BusinessObjects.ThermalLabelType GetLabelTheremalType(string key)
        {
            ThermalLabelType x = default(ThermalLabelType);
            try
            {
                Enum.TryParse(GetSettingItem(key).Value, out x);
            }
            catch (Exception)
            {
            }
            return x;
        }

        /// <summary>
        /// Unlike the two helpers above, this has no try/catch, so an exception from GetSettingItem
        /// or Value reaches the caller. Text that does not parse gives default(PaperPrinterType).
        /// </summary>
        private PaperPrinterType GetPrinterType(string s)
        {
            var temp = default(PaperPrinterType);
            string x = GetSettingItem(s).Value;
            Enum.TryParse(x, out temp);
            return temp;
        }

        /// <summary>
        /// Converts the stored text for key s into a PrintSaveType. An empty key, empty or null
        /// stored text, and unparseable text all return default(PrintSaveType).
        /// </summary>
        private PrintSaveType GetPrinterSaveType(string s)
        {
            // This guard rejects a null or empty key before any lookup is made.
            if (string.IsNullOrEmpty(s))
                return default(PrintSaveType);

            var temp = default(PrintSaveType);
            var val = GetSettingItem(s).Value;
            // Empty stored text returns early. Otherwise "CustomerSetting" yields
            // PrintSaveType.CustomerSetting, while "customersetting" fails the case-sensitive
            // parse and yields the default.
            if (string.IsNullOrEmpty(val))
                return default(PrintSaveType);
            // The return value of TryParse is ignored, because a failed parse already leaves temp
            // at default(PrintSaveType).
            Enum.TryParse(val, out temp);
            return temp;

        }
    }
}
