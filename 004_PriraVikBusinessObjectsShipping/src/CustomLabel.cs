using System;
using System.Collections.Generic;
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping.Enums;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A custom label printed with (or instead of) the shipping label: its items, where it sits
    /// relative to the shipping label, and the thermal printer settings it needs.
    /// </summary>
    [Serializable]
    public class CustomLabel : ICloneable
    {
        [Description("Items")]
        public List<CustomLabelItem> Items { get; set; }

        [Description("Relative Position")]
        public CustomLabelRelativePosition RelativePosition { get; set; }

        [Description("Non-Shipping Label")]
        public bool NonShippingLabelFlag { get; set; }

        [Description("Non-Shipping Label File")]
        public string NonShipLabelFilePath { get; set; }

        [Description("Printer DPI")]
        public string PrinterDPISetting { get; set; }

        [Description("RFID EPC Number")]
        public string RFIDEPCNumber { get; set; }

        [Description("Thermal Font ID")]
        public string ThermalFontID { get; set; }

        public CustomLabel()
        {
            Items = new List<CustomLabelItem>();
            NonShipLabelFilePath = "";
            PrinterDPISetting = "";
            RFIDEPCNumber = "";
            ThermalFontID = "";
        }

        public CustomLabel CloneObject()
        {
            CustomLabel c = (CustomLabel)MemberwiseClone();
            c.Items = new List<CustomLabelItem>();
            foreach (CustomLabelItem item in Items)
                c.Items.Add(item.CloneObject());
            return c;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }

    /// <summary>
    /// One item of a custom label: text, a barcode or a graphic, and where it is placed.
    /// </summary>
    [Serializable]
    public class CustomLabelItem : ICloneable
    {
        public CustomLabelTypeIndicator CustomLabelType { get; set; }
        public string CustomLabelXPosition { get; set; }
        public string CustomLabelYPosition { get; set; }
        public string EndingX { get; set; }
        public string EndingY { get; set; }
        public string TextString { get; set; }
        public string Arguments { get; set; }
        public string GraphicLocation { get; set; }
        public BarcodeType BarcodeType { get; set; }
        public string BarcodeHeight { get; set; }
        public string ThinBarWidth { get; set; }

        public CustomLabelItem()
        {
            CustomLabelXPosition = "";
            CustomLabelYPosition = "";
            EndingX = "";
            EndingY = "";
            TextString = "";
            Arguments = "";
            GraphicLocation = "";
            BarcodeHeight = "";
            ThinBarWidth = "";
        }

        public CustomLabelItem CloneObject()
        {
            return (CustomLabelItem)MemberwiseClone();
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
