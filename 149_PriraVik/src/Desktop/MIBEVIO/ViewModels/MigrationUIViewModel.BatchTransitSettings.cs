/*
 * Copies one saved batch-transit profile from a dynamic source into a settings object, reading
 * each field as the Value of its first element. Text values become booleans and enums, and Excel
 * input forces column headers on. The parsed Excel version goes to BatchConvertExcelType, and only
 * after that are the SQL password and the caller's profile name set.
 */
using PriraVik.DataHelper;
using PriraVik.MIBEVIO.BusinessObjects.Enums;
using PriraVik.MIBEVIO.BusinessObjects.Models;
using PriraVik.Desktop.MIBEVIO.Enums;
using PriraVik.BusinessObjects.Shipping;
using System;
using System.Windows;
using PriraVik.BusinessObjects;
using Microsoft.Practices.Prism.Events;
using Microsoft.Win32;
using PriraVik.Client.Infrastructure;
using CommonServiceLocator;

namespace PriraVik.Desktop.MIBEVIO.ViewModels
{
    public partial class MigrationUIViewModel : PopupViewModelBase, IMigrationUIViewModel
    {
        private void GetBatchTransitSettings(dynamic dx, MIBEVIO_BatchTransitSettings bs, string profileName)
        {
            bs.Qualifier = dx.Qualifier[0].Value;
            bs.FilePath = dx.FilePath[0].Value;
            bs.Delimnter = dx.Delimnter[0].Value;
            // Convert.ToBoolean accepts only true or false text, in any case, so any other text
            // value here throws FormatException.
            bs.ExcelFile = Convert.ToBoolean(dx.ExcelFile[0].Value);
            bs.DefaultSenderEnabled = Convert.ToBoolean(dx.DefaultSenderEnabled[0].Value);
            bs.DefaultSenderZip = dx.DefaultSenderZip[0].Value;
            bs.SenderZip = dx.SenderZip[0].Value;
            bs.RecipientZip = dx.RecipientZip[0].Value;
            ResidentialStatusType rtype = ResidentialStatusType.None;
            // If the parse fails, TryParse still overwrites rtype with the enum's default value,
            // so the None initialiser is not what survives.
            Enum.TryParse(dx.DefaultResidentialStatus[0].Value, out rtype);
            bs.DefaultResidentialStatus = rtype;
            bs.Residential = dx.Residential[0].Value;
            bs.ResidentialConversion = dx.ResidentialConversion[0].Value;
            bs.SQLBatch = Convert.ToBoolean(dx.SQLBatch[0].Value);
            bs.SQLStatement = dx.SQLStatement[0].Value;
            bs.SQLUser = dx.SQLUser[0].Value;
            bs.SQLDSN = dx.SQLDSN[0].Value;
            bs.IncludeDays = Convert.ToBoolean(dx.IncludeDays[0].Value);
            bs.ExpressFreight = Convert.ToBoolean(dx.ExpressFreight[0].Value);
            bs.SmallPackage = Convert.ToBoolean(dx.SmallPackage[0].Value);

            // Excel input always counts as having a header row, so the stored ColumnHeaders value
            // is read only for delimited files.
            if (bs.ExcelFile == true)
                bs.ColumnHeaders = true;
            else
                bs.ColumnHeaders = Convert.ToBoolean(dx.ColumnHeaders[0].Value);

            //For Excel version selection
            bs.WorksheetName = dx.WorksheetName[0].Value;
            MIBEVIOExcelVersionType xlVersion = MIBEVIOExcelVersionType.Text;
            Enum.TryParse(dx.xlsVersion[0].Value, out xlVersion);

            // Gets the parsed version, which falls back to the enum default when the stored text
            // does not parse.
            this.BatchConvertExcelType(bs, xlVersion);

            bs.SQLPass = dx.SQLPass[0].Value;
            // The name comes from the caller, not from the source.
            bs.ToolboxBatchProfileName = profileName;
        }
    }
}
