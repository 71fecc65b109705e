/*
 * Says what to do with a produced output: save it, print it, or both, with None (0) as the
 * default. The base values are 5, 10 and 15, and 5 | 10 is 15, so a bitwise combination of Save
 * and Print yields SaveAndPrint. Without a Flags attribute, other combinations such as 5 | 17 give
 * 21, which ToString shows as a bare number.
 */
using PriraVik.BusinessObjects.Enums;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum PrintSaveType
    {
        [Description("Select")]
        None = 0,
        [Description("Save")]
        Save = 5,
        [Description("Print")]
        Print = 10,
        [Description("Save and Print")]
        SaveAndPrint = 15,
        // Further names that callers use, each judged by its callers: those that mean a member are
        // that member; Unknown, PrintingOffCompleteShipsOff and Send_To_Device_Or_File stand apart.
        [Description("Select")]
        Default = None,
        [Description("Select")]
        CustomerSetting = None,
        [Description("Save")]
        SaveFile = Save,
        [Description("Save")]
        SaveToDisk = Save,
        [Description("Save")]
        SaveEvent = Save,
        [Description("Save")]
        FileOnly = Save,
        [Description("Save")]
        LabelFileSave = Save,
        [Description("Save")]
        Copy = Save,
        [Description("Save")]
        SavetoNetworkPathOnly = Save,
        /// <summary>
        /// PrintingOff equals Save (5), so any test for Save also matches PrintingOff.
        /// </summary>
        [Description("Save")]
        PrintingOff = Save,
        [Description("Print")]
        Printer = Print,
        [Description("Print")]
        PrintOnly = Print,
        [Description("Print")]
        PrintingOn = Print,
        /// <summary>
        /// SavetoPrinterUNCOnly shares Print's value 10 despite the Save in its name, so it behaves
        /// as Print wherever values are compared.
        /// </summary>
        [Description("Print")]
        SavetoPrinterUNCOnly = Print,
        [Description("Save and Print")]
        Both = SaveAndPrint,
        [Description("Save and Print")]
        PrintAndSave = SaveAndPrint,
        [Description("Save and Print")]
        PrintSave = SaveAndPrint,
        [Description("Save and Print")]
        PrinterAndFile = SaveAndPrint,
        [Description("Save and Print")]
        BothLabelSaveAndPrint = SaveAndPrint,
        [Description("Save and Print")]
        PrintAndCopy = SaveAndPrint,
        [Description("Save and Print")]
        SaveTypePDFAndPrint = SaveAndPrint,
        [Description("Save and Print")]
        SaveTypePrintAndPDF = SaveAndPrint,
        [Description("Save and Print")]
        PrintSaveToFileFolderPDF = SaveAndPrint,
        [Description("Save and Print")]
        PrintSaveToFileShortcut = SaveAndPrint,
        /// <summary>
        /// These three hold their own values, 17, 33 and 42, and have no Description, so a
        /// Description lookup finds no attribute for them.
        /// </summary>
        Unknown = 17,
        PrintingOffCompleteShipsOff = 33,
        Send_To_Device_Or_File = 42
    }
}
