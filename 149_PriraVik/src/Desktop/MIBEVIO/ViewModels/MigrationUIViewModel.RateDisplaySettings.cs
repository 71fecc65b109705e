/*
 * Reads four rate display flags from a dynamic object and stores them as the only entry of a new
 * objDisplay list, replacing any earlier list.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.MIBEVIO.Models;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Collections.Generic;
using System.Windows;

namespace PriraVik.Desktop.MIBEVIO.ViewModels
{
    /// <summary>
    /// MigrationUI View Model
    /// </summary>
    public partial class MigrationUIViewModel : PopupViewModelBase, IMigrationUIViewModel
    {
        /// <summary>
        /// Display Settings Binding Option
        /// </summary>
        /// <param name="dx"></param>
        void GetRateDisplaySettings(dynamic dx)
        {
            MIBEVIO_DisplayRateSettings objDisplay1 = new MIBEVIO_DisplayRateSettings();
            // Only the first element's Value is read, so an empty collection makes the indexing
            // fail; Convert.ToBoolean maps null to false, nonzero numbers to true and
            // "True"/"False" strings, but throws on other text.
            objDisplay1.RatePackage_DisplayNetRate = Convert.ToBoolean(dx.RatePackage_DisplayNetRate[0].Value);
            objDisplay1.RatePackage_DisplayListRate = Convert.ToBoolean(dx.RatePackage_DisplayListRate[0].Value);
            objDisplay1.Rate_DisableToolTips = Convert.ToBoolean(dx.Rate_DisableToolTips[0].Value);
            objDisplay1.RatePackage_PrintReferenceWithQuote = Convert.ToBoolean(dx.RatePackage_PrintReferenceWithQuote[0].Value);
            // A new list, not Add on the old one, so repeated calls leave exactly one entry.
            objDisplay = new List<MIBEVIO_DisplayRateSettings>();
            objDisplay.Add(objDisplay1);
        }


    }
}
