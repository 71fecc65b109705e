/*
 * Holds the print settings for a commercial invoice: a letterhead printer offset, plus an on/off
 * flag and a file path for each of a digital letterhead image and a digital signature image. Each
 * property carries an FSMSTaggedFieldID and a Description attribute, and both classes use
 * identical tag IDs for identical properties. CommercialInvoiceSettings can be copied through
 * CloneObject or ICloneable.Clone, both of which build a fresh instance and copy every property
 * across. The obsolete CommericalInvoiceSettings class holds the same data with the same defaults
 * but has no copy method.
 */
using System;
using System.ComponentModel;
using PriraVik.BusinessObjects;
namespace PriraVik.BusinessObjects.Shipping
{
    [Serializable()]
    public class CommercialInvoiceSettings:ICloneable 
    {
        /// <summary>
        /// The constructor assigns each of these backing fields, so a new instance starts with
        /// known values rather than the type defaults.
        /// </summary>
        private PrinterOffset _LetterHeadPrinterOffset;
        private bool _DigitalLetterHeadImageToBeUsed;
        private bool _DigitialSignatureImageToBeUsed;
        private string _DigitalLetterHeadImagePath;
        private string _DigitalSignatureImagePath;

        /// <summary>
        /// Tag IDs 2398 and 6112 to 6115 also appear on CommericalInvoiceSettings, so changing a
        /// tag here without changing it there makes the two classes map differently.
        /// </summary>
        [FSMSTaggedFieldID("2398")]//Offset the printed document
        [Description("Letterhead Printer Offset")]
        public PrinterOffset LetterHeadPrinterOffset
        {
            get { return _LetterHeadPrinterOffset; }
            set { _LetterHeadPrinterOffset = value; }
        }
        [FSMSTaggedFieldID("6112")]
        [Description("Digital Letterhead Enabled")]
        public bool DigitalLetterHeadImageToBeUsed
        {
            get {return _DigitalLetterHeadImageToBeUsed;}
            set { _DigitalLetterHeadImageToBeUsed = value; }

        }
        /// <summary>
        /// The two image flags are independent of each other and of the paths; nothing here
        /// requires a non-empty path when a flag is true.
        /// </summary>
        [FSMSTaggedFieldID("6113")]
        [Description("Digital Signature Image Enabled")]
        public bool DigitialSignatureImageToBeUsed
        {
            get { return _DigitialSignatureImageToBeUsed; }
            set { _DigitialSignatureImageToBeUsed = value; }
        }
        [FSMSTaggedFieldID("6114")]
        [Description("Digital Letterhead Image Path")]
        public string DigitalLetterHeadImagePath
        {
            get { return _DigitalLetterHeadImagePath; }
            set { _DigitalLetterHeadImagePath = value; }
        }
        [FSMSTaggedFieldID("6115")]
        [Description("Digital Signature Image Path")]
        public string DigitalSignatureImagePath
        {
            get { return _DigitalSignatureImagePath; }
            set { _DigitalSignatureImagePath = value; }
        }
        /// <summary>
        /// Standard Constructor
        /// </summary>
        public CommercialInvoiceSettings()
        {
            // The paths default to empty strings rather than null, so a fresh instance never holds
            // a null path, although the setters still accept null.
            this.LetterHeadPrinterOffset =PrinterOffset.None;
            this.DigitalLetterHeadImageToBeUsed = false;
            this.DigitialSignatureImageToBeUsed = false;
            this.DigitalLetterHeadImagePath = "";
            this.DigitalSignatureImagePath = "";
        }
        /// <summary>
        /// Creates a copy of this object
        /// </summary>
        /// <returns>The newly created copy</returns>
        public CommercialInvoiceSettings CloneObject()
        {

            // The copy starts from the constructor's defaults and then takes all five properties
            // from this instance, so any property added later must also be copied here or the
            // clone will silently keep its default.
            CommercialInvoiceSettings o = new CommercialInvoiceSettings();
            o.DigitalLetterHeadImagePath = this.DigitalLetterHeadImagePath;
            o.DigitalLetterHeadImageToBeUsed = this.DigitalLetterHeadImageToBeUsed;
            o.DigitalSignatureImagePath = this.DigitalSignatureImagePath;
            o.DigitialSignatureImageToBeUsed = this.DigitialSignatureImageToBeUsed;
            o.LetterHeadPrinterOffset = this.LetterHeadPrinterOffset;
            return o;
        }

        /// <summary>
        /// ICloneable form of CloneObject; it returns the same copy typed as object, so callers
        /// must cast it back to CommercialInvoiceSettings.
        /// </summary>
        public object Clone()
        {
            return this.CloneObject();
        }

    } //class

    /// <summary>
    /// Marked Obsolete so that any use of it is flagged with a warning naming
    /// CommercialInvoiceSettings; it has the same properties, tags and defaults but does not
    /// implement ICloneable.
    /// </summary>
    [Obsolete("Use CommercialInvoiceSettings")]
    public class CommericalInvoiceSettings
    {
        private PrinterOffset _LetterHeadPrinterOffset;
        private bool _DigitalLetterHeadImageToBeUsed;
        private bool _DigitialSignatureImageToBeUsed;
        private string _DigitalLetterHeadImagePath;
        private string _DigitalSignatureImagePath;

        [FSMSTaggedFieldID("2398")]//Offset the printed document
        [Description("Letterhead Printer Offset")]
        public PrinterOffset LetterHeadPrinterOffset
        {
            get { return _LetterHeadPrinterOffset; }
            set { _LetterHeadPrinterOffset = value; }
        }
        [FSMSTaggedFieldID("6112")]
        [Description("Digital Letterhead Enabled")]
        public bool DigitalLetterHeadImageToBeUsed
        {
            get { return _DigitalLetterHeadImageToBeUsed; }
            set { _DigitalLetterHeadImageToBeUsed = value; }

        }
        [FSMSTaggedFieldID("6113")]
        [Description("Digital Signature Image Enabled")]
        public bool DigitialSignatureImageToBeUsed
        {
            get { return _DigitialSignatureImageToBeUsed; }
            set { _DigitialSignatureImageToBeUsed = value; }
        }
        [FSMSTaggedFieldID("6114")]
        [Description("Digital Letterhead Image Path")]
        public string DigitalLetterHeadImagePath
        {
            get { return _DigitalLetterHeadImagePath; }
            set { _DigitalLetterHeadImagePath = value; }
        }
        [FSMSTaggedFieldID("6115")]
        [Description("Digital Signature Image Path")]
        public string DigitalSignatureImagePath
        {
            get { return _DigitalSignatureImagePath; }
            set { _DigitalSignatureImagePath = value; }
        }
        /// <summary>
        /// Standard Constructor
        /// </summary>
        public CommericalInvoiceSettings()
        {
            // Defaults match CommercialInvoiceSettings property for property.
            this.LetterHeadPrinterOffset = PrinterOffset.None;
            this.DigitalLetterHeadImageToBeUsed = false;
            this.DigitialSignatureImageToBeUsed = false;
            this.DigitalLetterHeadImagePath = "";
            this.DigitalSignatureImagePath = "";
        }
    } //class

}
