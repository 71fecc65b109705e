using PriraVik.BusinessObjects.Enums;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    /// <summary>
    /// Values step by 5, and SaveAndPrint is 15, the sum of Save and Print; None at 0 shows
    /// "Select".
    /// </summary>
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
        // Further names that callers use.
        Default = 16,
        Unknown = 17,
        CustomerSetting = 18,
        Printer = 19,
        Copy = 20,
        Both = 21,
        PrintOnly = 22,
        PrintAndSave = 23,
        PrintAndCopy = 24,
        PrintSave = 25,
        SaveEvent = 26,
        SaveFile = 27,
        SaveToDisk = 28,
        FileOnly = 29,
        PrinterAndFile = 30,
        PrintingOn = 31,
        PrintingOff = 32,
        PrintingOffCompleteShipsOff = 33,
        LabelFileSave = 34,
        BothLabelSaveAndPrint = 35,
        SaveTypePDFAndPrint = 36,
        SaveTypePrintAndPDF = 37,
        PrintSaveToFileFolderPDF = 38,
        PrintSaveToFileShortcut = 39,
        SavetoPrinterUNCOnly = 40,
        SavetoNetworkPathOnly = 41,
        Send_To_Device_Or_File = 42
    }
}
