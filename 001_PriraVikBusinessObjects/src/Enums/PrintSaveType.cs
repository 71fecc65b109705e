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
        SaveAndPrint = 15
    }
}
