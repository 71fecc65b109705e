using System;
using System.Collections.Generic;
using System.Windows;

namespace PriraVik.Label.PaperLabel
{
    /// <summary>
    /// A bunch of dictionaries that bind labels to enumerations
    /// </summary>
    public static class EnumDictionary
    {
        /// <summary>
        /// image dictionary
        /// </summary>
        public static Dictionary<ImageType, string> imageTypeDictionary = new Dictionary<ImageType, string> { 
            { ImageType.File , "File" },
            { ImageType.Integration , "Integration" }
        };

        /// <summary>
        /// barcode dictionary
        /// </summary>
        public static Dictionary<BarcodeTypes, string> barcodeDictionary = new Dictionary<BarcodeTypes, string> { 
            { BarcodeTypes.CodaBar , "Codabar" },
            { BarcodeTypes.Code11 , "Code 11" },
            { BarcodeTypes.Code39_Standard , "Code 39" },
            { BarcodeTypes.Code39_Extended , "Code 39 Extended" },
            { BarcodeTypes.Code128A , "Code 128 A" },
            { BarcodeTypes.Code128B , "Code 128 B" },
            { BarcodeTypes.Code128C , "Code 128 C" },
            { BarcodeTypes.Interleaved2Of5 , "Interleaved 2 of 5" },
            { BarcodeTypes.MSI , "MSI - no check digit" },
            { BarcodeTypes.MSI_Mod10 , "MSI - mod 10 check digit" },
            { BarcodeTypes.MSI_Mod11, "MSI - mod 11 check digit" },
            { BarcodeTypes.MSI_Mod11Mod10 , "MSI - mod 11 mod 10 check digit" },
            { BarcodeTypes.MSI_TwoMod10 , "MSI - mod 10 mod 10 check digit" },
            { BarcodeTypes.SSCC18_CheckSumProvided , "SSCC-18 checksum provided" },
            { BarcodeTypes.SSCC18_CheckSumNotProvided , "SSCC-18 checksum not provided" },
            { BarcodeTypes.Standard2of5_Standard , "Standard 2 of 5" },
            { BarcodeTypes.Standard2of5_CheckSum , "Standard 2 of 5 with checksum" }
        };

        /// <summary>
        /// item dictionary for the design surface
        /// </summary>
        public static Dictionary<Type, string> designerItems = new Dictionary<Type, string> {
            { typeof(Barcode), "Barcode" },
            { typeof(CheckItem), "Check Box" },
            { typeof(ImageItem), "Image" },
            { typeof(LineItem), "Line" },
            { typeof(OvalItem), "Oval" },
            { typeof(Rectangle), "Rectangle" },
            { typeof(RichTextItem), "Rich Text" },
            { typeof(Stacked), "Stacked Panel" },
            { typeof(TextItem), "Text" },
            { typeof(Table), "Table" },
            { typeof(PriraVikLabel), "PriraVik Label" }
        };

        /// <summary>
        /// item dictionary for tables which cannot hold all the items that a typical label can hold
        /// </summary>
        public static Dictionary<Type, string> tableDesignerItems = new Dictionary<Type, string> {
            { typeof(Barcode), "Barcode" },
            { typeof(CheckItem), "Check Box" },
            { typeof(ImageItem), "Image" },
            { typeof(LineItem), "Line" },
            { typeof(OvalItem), "Oval" },
            { typeof(Rectangle), "Rectangle" },
            { typeof(TextItem), "Text" }
        };

        /// <summary>
        /// orientation dictionary
        /// </summary>
        public static Dictionary<PageOrientation, string> pageOrientationDictionary = new Dictionary<PageOrientation, string> {
            { PageOrientation.Portrait, "Portrait" },
            { PageOrientation.Landscape, "Landscape" }
        };

        /// <summary>
        /// paper size dictionary
        /// </summary>
        public static Dictionary<PaperSize, string> pageSizeDictionary = new Dictionary<PaperSize, string> {
            { PaperSize.Letter , "Letter" },
            { PaperSize.Legal , "Legal" }
        };

        /// <summary>
        /// alignment dictionary
        /// </summary>
        public static Dictionary<HorizontalAlignment, string> horizontalAlignmentDictionary = new Dictionary<HorizontalAlignment, string> {
            { HorizontalAlignment.Center, "Center"},
            { HorizontalAlignment.Left, "Left"},
            { HorizontalAlignment.Right, "Right"},
            { HorizontalAlignment.Stretch, "Stretch"}
        };

        /// <summary>
        /// another alignment dictionary
        /// </summary>
        public static Dictionary<System.Windows.TextAlignment, string> textAlignmentDictionary = new Dictionary<System.Windows.TextAlignment, string> {
            { System.Windows.TextAlignment.Center , "Center" },
            {System.Windows.TextAlignment.Left , "Left" },
            {System.Windows.TextAlignment.Right , "Right" },
            {System.Windows.TextAlignment.Justify , "Justify" }
        };

        /// <summary>
        /// orientation dictionary
        /// </summary>
        public static Dictionary<Orientation, string> orientationDictionary = new Dictionary<Orientation, string> {
            { Orientation.Vertical, "Vertical"},
            { Orientation.Horizontal, "Horizontal"}
        };

        /// <summary>
        /// check box item dictionary
        /// </summary>
        public static Dictionary<CheckTypes, string> checkboxItemDictionary = new Dictionary<CheckTypes, string> {
            { CheckTypes.Circle, "Circle"},
            { CheckTypes.Line, "Line"},
            { CheckTypes.Rectangle, "Rectangle"}
        };

        /// <summary>
        /// text wrapping dictionary
        /// </summary>
        public static Dictionary<TextWrapping, string> textWrappingDictionary = new Dictionary<TextWrapping, string> {
            { TextWrapping.NoWrapping , "No Text Wrapping"},
            { TextWrapping.Wrapping , "Wrapped"},
            { TextWrapping.WrappingWithOverflow , "Wrapped With Overflow"}
        };

        /// <summary>
        /// label size dictionary
        /// </summary>
        public static Dictionary<LabelSize, string> labelSizeDictionary = new Dictionary<LabelSize, string> {
            { LabelSize.Laser, "Laser Label"},
            { LabelSize.SixByFour, "6\" x 4\" Label"}
        };

        /// <summary>
        /// direction dictionary
        /// </summary>
        public static Dictionary<Direction, string> directionDictionary = new Dictionary<Direction, string> {
            { Direction.Horizontal, "Horizontal"},
            { Direction.Vertical, "Vertical"}
        };
    } // end of class
}
