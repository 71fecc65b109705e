using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The printers a shipment's documents go to: labels, reports, the DG/HazMat form and the
    /// freight bill of lading. The constructor fills every slot.
    /// </summary>
    [Serializable]
    public class Printer : ICloneable
    {
        [Description("Label Printer")]
        public LabelPrinter LabelPrinter { get; set; }

        [Description("Report Printer")]
        public ReportPrinters ReportPrinter { get; set; }

        [Description("DG/HazMat Report Printer")]
        public DGHazReportPrinters DGHazReportPrinter { get; set; }

        [Description("Freight BOL Printer")]
        public FreightBOLPrinter BOLPrinter { get; set; }

        public Printer()
        {
            LabelPrinter = new LabelPrinter();
            ReportPrinter = new ReportPrinters();
            DGHazReportPrinter = new DGHazReportPrinters();
            BOLPrinter = new FreightBOLPrinter();
        }

        public Printer CloneObject()
        {
            Printer p = new Printer();
            p.LabelPrinter = LabelPrinter.CloneObject();
            p.ReportPrinter = ReportPrinter.CloneObject();
            p.DGHazReportPrinter = DGHazReportPrinter.CloneObject();
            p.BOLPrinter = BOLPrinter.CloneObject();
            return p;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
