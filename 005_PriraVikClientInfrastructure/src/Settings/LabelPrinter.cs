/*
 * LabelPrinter is a ReportPrinter with an added label printer type, which defaults to
 * DirectThermal4x8. Its SetIfUnSet overload also takes that type. It fills in values only when the
 * queue name, save path and printer UNC are all empty, and then resolves the queue through
 * SetPrinter.
 */
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Settings
{
    public class LabelPrinter : ReportPrinter
    {
        public LabelPrinterTypes LabelType { get; set; }

        public LabelPrinter()
            : base()
        {
            LabelType = LabelPrinterTypes.DirectThermal4x8;
        }

        public void SetIfUnSet(string queueName, string saveUNC, string printUNC, PrintSaveType p,
            LabelPrinterTypes l, IPrinters printers)
        {
            // The fields are compared with string.Empty, so a null value counts as set here.
            // SetPrinter turns nulls into empty strings.
            if (QueueName == string.Empty
                && SaveUNCPath == string.Empty
                && PrinterUNC == string.Empty)
            {
                QueueName = queueName;
                SaveUNCPath = saveUNC;
                PrinterUNC = printUNC;
                SavePrintType = p;
                LabelType = l;
                SetPrinter(printers);
            }
        }
    }
}
