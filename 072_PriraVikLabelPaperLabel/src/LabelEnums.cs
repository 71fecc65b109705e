// Enumerations of the label model, used in 071, 072 and 077
// (EnumDictionary holds the names the designer shows). The profile XML stores the
// member names, and PaperLabel.Save hands these types to XmlSerializer, so each value has one name.
namespace PriraVik.Label.PaperLabel
{
    public enum BarcodeTypes
    {
        CodaBar, Code11, Code39_Standard, Code39_Extended, Code128A, Code128B, Code128C, Interleaved2Of5,
        MSI, MSI_Mod10, MSI_Mod11, MSI_Mod11Mod10, MSI_TwoMod10,
        SSCC18_CheckSumProvided, SSCC18_CheckSumNotProvided, Standard2of5_Standard, Standard2of5_CheckSum
    }

    public enum CheckTypes { Rectangle, Circle, Line }

    /// <summary>Axis of a LineItem.</summary>
    public enum Direction { Horizontal, Vertical }

    /// <summary>Member names are those of the WPF converters that Fontz.TypeFace and FontzWeights use.</summary>
    public enum FontzWeight
    {
        Thin, ExtraLight, UltraLight, Light, Normal, Regular, Medium, DemiBold, SemiBold,
        Bold, ExtraBold, UltraBold, Black, Heavy, ExtraBlack, UltraBlack
    }

    public enum FontzStyles { Normal, Italic, Oblique }

    public enum FontzStretchs
    {
        UltraCondensed, ExtraCondensed, Condensed, SemiCondensed, Normal, Medium,
        SemiExpanded, Expanded, ExtraExpanded, UltraExpanded
    }

    /// <summary>Where an ImageItem's picture comes from: stored in the profile, or a file path
    /// taken from an integration field when printing.</summary>
    public enum ImageType { File, Integration }

    /// <summary>The kinds of item the designer's add buttons name (the command parameter).</summary>
    public enum LabelItemTypes { TextItem, CheckItem, Barcode, ImageItem, Line, Oval, Rectangle, RichTextItem, Stacked, Table, ShipLabel }

    public enum LabelSize { SixByFour, Laser }

    /// <summary>Names as 077's Pickticket.LogType, which maps to this enum by name.</summary>
    public enum LogType { Error = 0, Warning = 1, Information = 2, Other = 3, ExtraInformation = 4 }

    /// <summary>Stacking direction of a Stacked panel.</summary>
    public enum Orientation { Vertical, Horizontal }

    public enum PageOrientation { Portrait, Landscape }

    /// <summary>PageSize.PaperSize sets the inches of Letter (8.5 x 11) and Legal (8.5 x 14).</summary>
    public enum PaperSize { Letter, Legal }

    public enum TextWrapping { NoWrapping, Wrapping, WrappingWithOverflow }
}
