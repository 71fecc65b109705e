// The kinds this module's import models name (SimpleImportFile,
// AdditionalField); 078 (File Translator) reads ImportFileType from here too. They hold the same
// members as Link's (PriraVik.Integration.Business) enums of the same names.
using System.ComponentModel;

namespace PriraVik.Desktop.ImportWizard.GUI.Models
{
    /// <summary>The kind of file a basic import template reads.</summary>
    public enum ImportFileType
    {
        Delimited,
        Excel
    }

    /// <summary>The kind of value an additional (user entered) import field holds.</summary>
    public enum AdditionalType
    {
        [Description("Select")]
        None,
        [Description("Text/Numeric")]
        Text,
        [Description("Date")]
        Date,
        [Description("Yes / No")]
        YesNo,
        [Description("Text Selection")]
        TextSelection,
        [Description("Multi-Line Text (Accepts Return)")]
        MultiLineText,
        [Description("Multi-Line Text (Accepts Return and Converts To Delimited List)")]
        MultiLineTextDelimited
    }
}
