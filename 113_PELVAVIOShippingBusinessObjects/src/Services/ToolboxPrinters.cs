/*
 * Loads printer settings whenever settings are saved or authentication and database loading
 * finish, and builds a Printer description from them on request. Either event calls
 * LoadPrinterSettings, which picks a settings level and name from the settings context and caches
 * the "Printers" collection in _Printers. GetPrinter reads that cache to fill the label and report
 * printers. The version of the assembly that defines Services.PrinterSettings then decides how the
 * other printer slots are filled: older versions copy the two base printers, and newer ones build
 * each slot with the FormatPrinter overloads. Until a load has run, _Printers is null and
 * GetPrinter returns mostly default values.
 */
using System;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Events;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public class ToolboxPrinters : IPrinters
    {
        /// <summary>
        /// Null until a subscribed event fires and the "Printers" collection resolves. A later load
        /// whose collection resolves to null keeps the previous value.
        /// </summary>
        private Printers _Printers;
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;

        public ToolboxPrinters( IEventAggregator eventAggregator, IUnityContainer container)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            // Both subscriptions use the same handler, and the event payload string is not used,
            // so any number of these events simply reloads the settings again.
            _EventAggregator.GetEvent<SettingsSaved>().Subscribe(Load);
            _EventAggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Subscribe(Load);
        }

        private void Load(string s)
        {
            LoadPrinterSettings();
        }

        private void LoadPrinterSettings()
        {
            SettingsImplementationLevel lvl = default(SettingsImplementationLevel);
            string name = "";

            // With no settings context, Company level and the local machine name are used. With a
            // context at a level other than Company or User, name stays the empty string.
            ISettingsContext context = _Container.Resolve<ISettingsContext>();
            if (context == null)
            {
                lvl = SettingsImplementationLevel.Company;
                name = System.Environment.MachineName;

            }
            else
            {
                lvl = context.ImplementationLevel;

                if (context.ImplementationLevel == SettingsImplementationLevel.Company)
                    name = context.MachineName;

                else if (context.ImplementationLevel == SettingsImplementationLevel.User)
                    name = context.UserName;
            }

            // The named registration must resolve to the Settings.PrinterSettings type, because
            // the cast below throws InvalidCastException for any other ISettingsCollection.
            ISettingsCollection js = _Container.Resolve<ISettingsCollection>("Printers");
            if (js != null)
            {
                js.Load(lvl, name);
                _Printers =((PriraVik.Client.Infrastructure.Settings.PrinterSettings) js).GetPrinters();
            }
        }

        public Printer GetPrinter()
        {
            // The label printer is marked enabled before any settings are checked, so this holds
            // even when _Printers is null.
            Printer ret = new Printer();
            ret.LabelPrinter.IsEnabled = true;

            if (_Printers != null)
            {
                int nPrinterType = Convert.ToInt16(_Printers.LabelPrinterType);

                // Maps the stored printer type to a label type; the Zebra x90 members map to the
                // x88 label types, for example Zebra290 to Zebra288. A value not listed leaves
                // LabelType at its default, unlike FormatLabelType, which falls back to PDF.
                switch (_Printers.LabelPrinterType)
                {
                    case PriraVik.BusinessObjects.LabelPrinterTypes.Zebra390:
                        ret.LabelPrinter.LabelType = LabelTypes.Zebra388;
                        break;
                    case PriraVik.BusinessObjects.LabelPrinterTypes.Zebra290:
                        ret.LabelPrinter.LabelType = LabelTypes.Zebra288;
                        break;
                    case PriraVik.BusinessObjects.LabelPrinterTypes.DIB:
                        ret.LabelPrinter.LabelType = LabelTypes.DIB;
                        break;
                    case PriraVik.BusinessObjects.LabelPrinterTypes.Eltron499:
                        ret.LabelPrinter.LabelType = LabelTypes.Eltron499;
                        break;
                    case PriraVik.BusinessObjects.LabelPrinterTypes.DIB4x8:
                        ret.LabelPrinter.LabelType = LabelTypes.DIB4x8;
                        break;
                    case PriraVik.BusinessObjects.LabelPrinterTypes.PDF4x8:
                        ret.LabelPrinter.LabelType = LabelTypes.PDF4x8;
                        break;
                    case PriraVik.BusinessObjects.LabelPrinterTypes.PNG4x8:
                        ret.LabelPrinter.LabelType = LabelTypes.PNG4x8;
                        break;
                    case PriraVik.BusinessObjects.LabelPrinterTypes.DIB4x9:
                        ret.LabelPrinter.LabelType = LabelTypes.DIB4x9;
                        break;
                    case PriraVik.BusinessObjects.LabelPrinterTypes.PDF4x9:
                        ret.LabelPrinter.LabelType = LabelTypes.PDF4x9;
                        break;
                    case PriraVik.BusinessObjects.LabelPrinterTypes.PNG4x9:
                        ret.LabelPrinter.LabelType = LabelTypes.PNG4x9;
                        break;
                    case PriraVik.BusinessObjects.LabelPrinterTypes.DIB4x6:
                        ret.LabelPrinter.LabelType = LabelTypes.DIB4x6;
                        break;
                    case PriraVik.BusinessObjects.LabelPrinterTypes.PDF4x6:
                        ret.LabelPrinter.LabelType = LabelTypes.PDF4x6;
                        break;
                    case PriraVik.BusinessObjects.LabelPrinterTypes.PNG4x6:
                        ret.LabelPrinter.LabelType = LabelTypes.PNG4x6;
                        break;
                    case PriraVik.BusinessObjects.LabelPrinterTypes.Zebra490:
                        ret.LabelPrinter.LabelType = LabelTypes.Zebra488;
                        break;
                    case PriraVik.BusinessObjects.LabelPrinterTypes.PDF:
                        ret.LabelPrinter.LabelType = LabelTypes.PDF;
                        break;
                    case LabelPrinterTypes.PNG:
                        ret.LabelPrinter.LabelType = LabelTypes.PNG;
                        break;
                    case LabelPrinterTypes.PNG3_5x5:
                        ret.LabelPrinter.LabelType = LabelTypes.PNG3_5x5;
                        break;
                    case PriraVik.BusinessObjects.LabelPrinterTypes.Zebra190:
                        ret.LabelPrinter.LabelType = LabelTypes.Zebra188;
                        break;
                    case LabelPrinterTypes.DIB3_5x5:
                        ret.LabelPrinter.LabelType = LabelTypes.DIB3_5x5;
                        break;
                    case LabelPrinterTypes.PDF3_5x5:
                        ret.LabelPrinter.LabelType = LabelTypes.PDF3_5x5;
                        break;
                    case PriraVik.BusinessObjects.LabelPrinterTypes.Eltron199:
                        ret.LabelPrinter.LabelType = LabelTypes.Eltron199;
                        break;
                    case LabelPrinterTypes.Eltron299:
                        ret.LabelPrinter.LabelType = LabelTypes.Eltron299;
                        break;
                    case LabelPrinterTypes.Eltron399:
                        ret.LabelPrinter.LabelType = LabelTypes.Eltron399;
                        break;
                }


                //Label Printer Printer Type/Thermal Label Type
                switch (_Printers.LabelType)
                {
                    // The thermal label setting chooses the printer type. NotUsed gives NoLabel,
                    // and an unlisted value leaves the default.
                    case ThermalLabelType.NotUsed:
                        ret.LabelPrinter.PrinterType = PrinterTypes.NoLabel;
                        break;
                    case ThermalLabelType.SingleFile:
                        ret.LabelPrinter.PrinterType = PrinterTypes.ThermalLabel;
                        break;
                    case ThermalLabelType.TwoDCustomLabel:
                        ret.LabelPrinter.PrinterType = PrinterTypes.TwoDBarcodeCustomLabel;
                        break;
                    case ThermalLabelType.MultipleFiles:
                        ret.LabelPrinter.PrinterType = PrinterTypes.ThermalLabelMultipleFiles;
                        break;
                    case ThermalLabelType.MultipleFilesSingleFile:
                        ret.LabelPrinter.PrinterType = PrinterTypes.TheremalLabelSingleFile;
                        break;
                }

                //Label Orientation
                switch (_Printers.LabelOrientation)
                {
                    // The orientation is inverted: TopOfForm puts the doc tab at the Bottom, and
                    // BottomOfForm puts it at the Top. Other values leave DocTab unchanged.
                    case ThermalLabelOrientation.TopOfForm:
                        ret.LabelPrinter.DocTab = DocTabOrientations.Bottom;
                        break;
                    case ThermalLabelOrientation.BottomOfForm:
                        ret.LabelPrinter.DocTab = DocTabOrientations.Top;
                        break;

                }

                //Label Printer UNC Path
                if (_Printers.LabelPrintUNCPath!= null && _Printers.LabelPrintUNCPath != "")
                    ret.LabelPrinter.PrinterUNC = _Printers.LabelPrintUNCPath;
                else
                    ret.LabelPrinter.PrinterUNC = _Printers.LabelPrinterUNC;


                // PrinterUNC was set just above: a non-empty LabelPrintUNCPath is used, and
                // otherwise LabelPrinterUNC is used even when it is itself null or empty.
                ret.LabelPrinter.QueueName = _Printers.LabelPrinterQueueName;
                ret.LabelPrinter.SystemPrintQueue = _Printers.LabelPrinterQueue;
                ret.LabelPrinter.CustomLabelEnabled = _Printers.CustomLabelUNCEnabled;
                ret.LabelPrinter.LocalSaveFilePath = _Printers.LabelSaveUNCPath;
                ret.LabelPrinter.PrintOrSaveType = _Printers.LabelSavePrintType;

                // File printing is always on with a 3-second timeout, the same constants the
                // LabelPrinter overload of FormatPrinter applies.
                ret.LabelPrinter.FilePrintingEnabled = true;
                ret.LabelPrinter.FilePrintTimeoutInSeconds = 3; 
                           
            }

            if (_Printers != null)
            {
                ret.ReportPrinter.PrintOrSaveType = _Printers.ReportSavePrintType;

                // The save path is copied only for the two combined PDF-and-print types. The check
                // rejects only "", so a null ReportSaveUNCPath is assigned as null, and no
                // trimming is done here, unlike in FormatPrinter.
                if ((ret.ReportPrinter.PrintOrSaveType == PriraVik.BusinessObjects.Enums.PrintSaveType.SaveTypePDFAndPrint 
                    || ret.ReportPrinter.PrintOrSaveType == PriraVik.BusinessObjects.Enums.PrintSaveType.SaveTypePrintAndPDF)
                        && _Printers.ReportSaveUNCPath != "")
                {
                    ret.ReportPrinter.SaveFilePath = _Printers.ReportSaveUNCPath;
                }
                ret.ReportPrinter.QueueName = _Printers.ReportPrinterQueueName;
                ret.ReportPrinter.SystemPrintQueue = _Printers.ReportPrinterQueue;
                ret.ReportPrinter.PrinterUNC = _Printers.ReportPrinterPath;
            }


            Version v = typeof(PriraVik.Client.Infrastructure.Services.PrinterSettings).Assembly.GetName().Version;

            if (v < new Version(3, 1, 1, 8))
            {
                // Each slot gets the result of its own CloneObject call. Return labels copy the
                // label printer, and every document or manifest slot copies the report printer.
                // This branch runs even when _Printers is null, in which case it copies the
                // default printers built above.
                ret.ReturnLabelPrinter = ret.LabelPrinter.CloneObject();
                // The RalriNia label printer is built from the report printer here, not from the
                // label printer.
                ret.RalriNiaLabelPrinter = ret.ReportPrinter.CloneObject();

                ret.CommercialInvoicePrinter = ret.ReportPrinter.CloneObject();
                ret.ConsignmentNotePrinter = ret.ReportPrinter.CloneObject();
                ret.ACSPrinter = ret.ReportPrinter.CloneObject();
                ret.SummaryManifestPrinter = ret.ReportPrinter.CloneObject();
                ret.DetailedManifestPrinter = ret.ReportPrinter.CloneObject();
                ret.PDFManifestPrinter = ret.ReportPrinter.CloneObject();
            }
            else if (_Printers != null)
            {
                // Runs only with a loaded _Printers. If _Printers is null on a newer version,
                // neither branch runs and the defaults are returned. ReportPrinter keeps the
                // values set above, but LabelPrinter is replaced by a new object built from the
                // outbound setting. None of the earlier label values, IsEnabled included, carry
                // over, except where LabelPrinter's own defaults supply them.
                ret.RalriNiaLabelPrinter = FormatPrinter(_Printers.PELVAVIO_MedPackLabelPrinter);
                ret.LabelPrinter = FormatPrinter(_Printers.PELVAVIO_OutboudLabelPrinter);
                ret.ReturnLabelPrinter = FormatPrinter(_Printers.PELVAVIO_ReturnLabelPrinter);
                ret.CommercialInvoicePrinter = FormatPrinter(_Printers.PELVAVIO_CommercialInvoicePrinter);
                ret.ConsignmentNotePrinter = FormatPrinter(_Printers.PELVAVIO_ConsignmentNotePrinter);
                ret.ACSPrinter = FormatPrinter(_Printers.PELVAVIO_ACSPrinter);
                ret.SummaryManifestPrinter = FormatPrinter(_Printers.PELVAVIO_SummaryManifestPrinter);
                ret.DetailedManifestPrinter = FormatPrinter(_Printers.PELVAVIO_DetailedManifestPrinter);
                ret.PDFManifestPrinter = FormatPrinter(_Printers.PELVAVIO_PDFManifestPrinter);
            }
            return ret;
        }

        /// <summary>
        /// Converts a per-role report setting. The save type is converted between the two enums by
        /// member name through Enum.Parse, so a name that the business enum lacks throws
        /// ArgumentException. A null p1 throws NullReferenceException.
        /// </summary>
        private ReportPrinters FormatPrinter(PriraVik.Client.Infrastructure.Settings.ReportPrinter p1)
        {
            ReportPrinters p = new ReportPrinters();

            p.PrintOrSaveType = (PriraVik.BusinessObjects.Enums.PrintSaveType)System.Enum.Parse(typeof(PriraVik.BusinessObjects.Enums.PrintSaveType), p1.SavePrintType.ToString());
            p.PrinterUNC = p1.PrinterUNC;
            // The save path is set only for the combined PDF-and-print types and only when it is
            // neither null nor empty, and surrounding spaces are trimmed. For any other save type,
            // SaveFilePath keeps its default.
            if ((p.PrintOrSaveType == PriraVik.BusinessObjects.Enums.PrintSaveType.SaveTypePDFAndPrint
                    || p.PrintOrSaveType == PriraVik.BusinessObjects.Enums.PrintSaveType.SaveTypePrintAndPDF)
                    && !string.IsNullOrEmpty(p1.SaveUNCPath))
            {
                p.SaveFilePath = p1.SaveUNCPath.Trim();
            }
            p.QueueName = p1.QueueName;
            p.SystemPrintQueue = p1.PrinterQueue;

            return p;
        }

        /// <summary>
        /// Converts a per-role label setting using the same name-based enum conversion and
        /// save-path rule as the report overload. It also always sets file printing, the 3-second
        /// timeout and the ThermalLabel printer type, whatever the stored label settings are.
        /// </summary>
        private LabelPrinter FormatPrinter(PriraVik.Client.Infrastructure.Settings.LabelPrinter p1)
        {
            LabelPrinter p = new LabelPrinter();

            p.PrintOrSaveType = (PriraVik.BusinessObjects.Enums.PrintSaveType)System.Enum.Parse(typeof(PriraVik.BusinessObjects.Enums.PrintSaveType), p1.SavePrintType.ToString());
            p.LabelType = this.FormatLabelType(p1.LabelType);
            p.PrinterUNC = p1.PrinterUNC;
            if ((p.PrintOrSaveType == PriraVik.BusinessObjects.Enums.PrintSaveType.SaveTypePDFAndPrint
                    || p.PrintOrSaveType == PriraVik.BusinessObjects.Enums.PrintSaveType.SaveTypePrintAndPDF)
                    && !string.IsNullOrEmpty(p1.SaveUNCPath))
            {
                p.LocalSaveFilePath = p1.SaveUNCPath.Trim();
            }
            p.QueueName = p1.QueueName;
            p.SystemPrintQueue = p1.PrinterQueue;

            p.FilePrintingEnabled = true;
            p.FilePrintTimeoutInSeconds = 3;
            p.PrinterType = PrinterTypes.ThermalLabel;

            return p;
        }

        /// <summary>
        /// Uses the same table as the first switch in GetPrinter, with Zebra190, Zebra290, Zebra390
        /// and Zebra490 mapped to Zebra188, Zebra288, Zebra388 and Zebra488. Any unlisted value,
        /// including an undefined numeric value, returns PDF.
        /// </summary>
        private LabelTypes FormatLabelType(PriraVik.BusinessObjects.LabelPrinterTypes pType)
        {
            switch (pType)
            {
                case PriraVik.BusinessObjects.LabelPrinterTypes.Zebra390:
                    return LabelTypes.Zebra388;

                case PriraVik.BusinessObjects.LabelPrinterTypes.Zebra290:
                    return LabelTypes.Zebra288;

                case PriraVik.BusinessObjects.LabelPrinterTypes.DIB:
                    return LabelTypes.DIB;

                case PriraVik.BusinessObjects.LabelPrinterTypes.Eltron499:
                    return LabelTypes.Eltron499;

                case PriraVik.BusinessObjects.LabelPrinterTypes.DIB4x8:
                    return LabelTypes.DIB4x8;

                case PriraVik.BusinessObjects.LabelPrinterTypes.PDF4x8:
                    return LabelTypes.PDF4x8;

                case PriraVik.BusinessObjects.LabelPrinterTypes.PNG4x8:
                    return LabelTypes.PNG4x8;

                case PriraVik.BusinessObjects.LabelPrinterTypes.DIB4x9:
                    return LabelTypes.DIB4x9;

                case PriraVik.BusinessObjects.LabelPrinterTypes.PDF4x9:
                    return LabelTypes.PDF4x9;

                case PriraVik.BusinessObjects.LabelPrinterTypes.PNG4x9:
                    return LabelTypes.PNG4x9;

                case PriraVik.BusinessObjects.LabelPrinterTypes.DIB4x6:
                    return LabelTypes.DIB4x6;

                case PriraVik.BusinessObjects.LabelPrinterTypes.PDF4x6:
                    return LabelTypes.PDF4x6;

                case PriraVik.BusinessObjects.LabelPrinterTypes.PNG4x6:
                    return LabelTypes.PNG4x6;

                case PriraVik.BusinessObjects.LabelPrinterTypes.Zebra490:
                    return LabelTypes.Zebra488;

                case PriraVik.BusinessObjects.LabelPrinterTypes.PDF:
                    return LabelTypes.PDF;

                case LabelPrinterTypes.PNG:
                    return LabelTypes.PNG;

                case LabelPrinterTypes.PNG3_5x5:
                    return LabelTypes.PNG3_5x5;

                case PriraVik.BusinessObjects.LabelPrinterTypes.Zebra190:
                    return LabelTypes.Zebra188;

                case LabelPrinterTypes.DIB3_5x5:
                    return LabelTypes.DIB3_5x5;

                case LabelPrinterTypes.PDF3_5x5:
                    return LabelTypes.PDF3_5x5;

                case PriraVik.BusinessObjects.LabelPrinterTypes.Eltron199:
                    return LabelTypes.Eltron199;

                case LabelPrinterTypes.Eltron299:
                    return LabelTypes.Eltron299;

                case LabelPrinterTypes.Eltron399:
                    return LabelTypes.Eltron399;

                default:
                    return LabelTypes.PDF;
            }
        }

        /// <summary>
        /// Returns FormFeed only for FormFeed, and Laser for every other value, including numeric
        /// values the enum does not define.
        /// </summary>
        private PaperPrinterType ConvertPrinterType(PaperPrinterType p)
        {
            switch (p)
            {
                case PaperPrinterType.FormFeed:
                    return PaperPrinterType.FormFeed;
                case PaperPrinterType.Laser:
                    return PaperPrinterType.Laser;
                default:
                    return PaperPrinterType.Laser;
            }
        }
    }
}
