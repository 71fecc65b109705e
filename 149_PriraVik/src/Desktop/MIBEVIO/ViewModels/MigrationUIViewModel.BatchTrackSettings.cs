/*
 * Fills a MIBEVIO_BatchTrackSettings object from one dynamic profile record, one field at a time.
 * Each setting is read as the Value of the first element of the record member with the same name.
 * Booleans and the default date go through Convert, and the search type and Excel version go
 * through Enum.TryParse.
 */
using System;
using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.MIBEVIO.Enums;
using PriraVik.Desktop.MIBEVIO.Events;
using PriraVik.MIBEVIO.BusinessObjects.Enums;
using PriraVik.MIBEVIO.BusinessObjects.Models;
namespace PriraVik.Desktop.MIBEVIO.ViewModels
{
    /// <summary>
    /// MIBEVIO MigrationUI ViewModel
    /// </summary>
    public partial class MigrationUIViewModel : PopupViewModelBase, IMigrationUIViewModel
    {
        /// <summary>
        /// Members of dx are bound at runtime, and none is checked for presence before it is
        /// indexed.
        /// </summary>
        private void GetBatchTrackSettings(dynamic dx, MIBEVIO_BatchTrackSettings bs, string profileName)
        {
            bs.Qualifier = dx.Qualifier[0].Value;
            bs.FilePath = dx.FilePath[0].Value;
            bs.Delimnter = dx.Delimnter[0].Value;
            bs.ExcelFile = Convert.ToBoolean(dx.ExcelFile[0].Value);
            TrackingType ttype = TrackingType.TRACKING_NUMBER_OR_DOORTAG;
            // When the text fails to parse, TryParse writes the enum's zero value into ttype,
            // replacing the value set just above.
            Enum.TryParse(dx.SearchType[0].Value, out ttype);
            bs.SearchType = ttype;
            bs.SearchValue = dx.SearchValue[0].Value;
            bs.SearchDate = dx.SearchDate[0].Value;
            // Convert turns a null value into DateTime.MinValue and parses text with the current
            // culture.
            bs.DefaultDate = Convert.ToDateTime(dx.DefaultDate[0].Value);
            bs.DefaultDateEnabled = Convert.ToBoolean(dx.DefaultDateEnabled[0].Value);
            bs.DownloadSPOD = Convert.ToBoolean(dx.DownloadSPOD[0].Value);
            bs.SPODPath = dx.SPODPath[0].Value;
            bs.DefaultThirdPartyAccount = Convert.ToBoolean(dx.DefaultThirdPartyAccount[0].Value);
            bs.ThirdPartyAccount = dx.ThirdPartyAccount[0].Value;
            bs.TrackingScans = Convert.ToBoolean(dx.TrackingScans[0].Value);
            bs.SQLBatch = Convert.ToBoolean(dx.SQLBatch[0].Value);
            bs.SQLStatement = dx.SQLStatement[0].Value;
            bs.SQLUser = dx.SQLUser[0].Value;
            bs.SQLDSN = dx.SQLDSN[0].Value;
            // An Excel source always counts as having a header row, and the stored ColumnHeaders
            // value is read only for text files.
            if (bs.ExcelFile)
                bs.ColumnHeaders = true;
            else
                bs.ColumnHeaders = Convert.ToBoolean(dx.ColumnHeaders[0].Value);
            bs.WorksheetName = dx.WorksheetName[0].Value;
            MIBEVIOExcelVersionType fVer = MIBEVIOExcelVersionType.Text;
            Enum.TryParse(dx.xlsVersion[0].Value, out fVer);
            // BatchConvertExcelType receives the parsed version and applies it to bs.
            BatchConvertExcelType(bs, fVer);
            bs.SQLPass = dx.SQLPass[0].Value;
            // The profile name comes from the caller, not from dx.
            bs.ToolboxBatchProfileName = profileName;
        }
    }
}
