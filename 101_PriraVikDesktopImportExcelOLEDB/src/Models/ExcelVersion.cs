/*
 * Defines the two Excel file formats the importer tells apart, each tagged with a readable label
 * through a Description attribute.
 */
using PriraVik.BusinessObjects;
using PriraVik.Desktop.Import.ExcelOLEDB.Views;
using System;
using System.Data.OleDb;
using System.Windows;

namespace PriraVik.Desktop.Import.ExcelOLEDB.Models
{
    public enum ExcelVersion
    {
        [System.ComponentModel.Description("Version 97 - 2003")]
        xls9x_2003,
        [System.ComponentModel.Description("Version 2007+")]
        xls_2007Plus,
    }
}
