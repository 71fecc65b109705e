/*
 * Groups the printer assignments for output: two LabelPrinter settings, one for labels and one for
 * return labels, and eight ReportPrinters settings for invoices, consignment notes, manifests and
 * other documents. The constructor fills all ten with fresh default instances. CloneObject copies
 * each one through its own CloneObject, so the copy holds separate settings objects; each still
 * shares its SystemPrintQueue reference, as those CloneObject methods do. Clone exposes that copy
 * through ICloneable.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using System;
using System.ComponentModel;
using System.Printing;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class Printer : ICloneable
    {
        #region Constructor

        /// <summary>
        /// _RalriNiaLabelPrinter is never read or written. RalriNiaLabelPrinter uses its own
        /// auto-property storage.
        /// </summary>
        private LabelPrinter _LabelPrinter;
        private LabelPrinter _ReturnLabelPrinter;
        private ReportPrinters _RalriNiaLabelPrinter;
        private ReportPrinters _ReportPrinter;

        [Description("RalriNia Label Printer")]
        public ReportPrinters RalriNiaLabelPrinter
        {
            get;
            set;
        }

        [Description("Commercial Invoice Printer")]
        public ReportPrinters CommercialInvoicePrinter
        {
            get;
            set;
        }

        [Description("Consignment Note Printer")]
        public ReportPrinters ConsignmentNotePrinter
        {
            get;
            set;
        }

        [Description("ACS Printer")]
        public ReportPrinters ACSPrinter
        {
            get;
            set;
        }

        [Description("Summary Manifest Printer")]
        public ReportPrinters SummaryManifestPrinter
        {
            get;
            set;
        }

        [Description("Detailed Manifest Printer")]
        public ReportPrinters DetailedManifestPrinter
        {
            get;
            set;
        }

        [Description("PDF Manifest Printer")]
        public ReportPrinters PDFManifestPrinter
        {
            get;
            set;
        }

        [Description("Return Label Printer")]
        public LabelPrinter ReturnLabelPrinter
        {
            get { return _ReturnLabelPrinter; }
            set
            {
                _ReturnLabelPrinter = value;
            }
        }

        [Description("Label Printer")]
        public LabelPrinter LabelPrinter
        {
            get { return _LabelPrinter; }
            set
            {
                _LabelPrinter = value;
            }
        }

        [Description("Report Printer")]
        public ReportPrinters ReportPrinter
        {
            get { return _ReportPrinter; }
            set
            {
                _ReportPrinter = value;
            }
        }

        public Printer()
        {
            // Every slot is filled here, so readers and CloneObject can use each one without a
            // null check; setting any of them to null later makes CloneObject throw.
            ReportPrinter = new ReportPrinters();
            LabelPrinter = new LabelPrinter();
            ReturnLabelPrinter = new LabelPrinter();
            RalriNiaLabelPrinter = new ReportPrinters();
            CommercialInvoicePrinter = new ReportPrinters();
            ConsignmentNotePrinter = new ReportPrinters();
            ACSPrinter = new ReportPrinters();
            SummaryManifestPrinter = new ReportPrinters();
            DetailedManifestPrinter = new ReportPrinters();
            PDFManifestPrinter = new ReportPrinters();
        }

        #endregion

        public Printer CloneObject()
        {
            Printer p = new Printer();
            // Each slot is copied with its own CloneObject rather than by reference, so editing
            // the clone's settings does not alter this instance's settings objects.
            p.LabelPrinter = LabelPrinter.CloneObject();
            p.ReportPrinter = ReportPrinter.CloneObject();
            p.ReturnLabelPrinter = ReturnLabelPrinter.CloneObject();
            p.RalriNiaLabelPrinter = RalriNiaLabelPrinter.CloneObject();
            p.CommercialInvoicePrinter = CommercialInvoicePrinter.CloneObject();
            p.ConsignmentNotePrinter = ConsignmentNotePrinter.CloneObject();
            p.ACSPrinter = ACSPrinter.CloneObject();
            p.SummaryManifestPrinter = SummaryManifestPrinter.CloneObject();
            p.DetailedManifestPrinter = DetailedManifestPrinter.CloneObject();
            p.PDFManifestPrinter = PDFManifestPrinter.CloneObject();
            return p;
        }

        #region ICloneable Members

        /// <summary>
        /// Untyped ICloneable wrapper around CloneObject.
        /// </summary>
        public object Clone()
        {
            return CloneObject();
        }

        #endregion
    }
}
