/*
 * Reads two express freight flags from a dynamic source and stores them as the only entry of the
 * view model's express freight settings list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Commands;
using PriraVik.Desktop.MIBEVIO.Models;
using PriraVik.Client.Infrastructure;
using System.Windows;
using PriraVik.DataHelper.Shipping;
using Unity;
using PriraVik.BusinessObjects.Shipping;
using System.Windows.Forms;


namespace PriraVik.Desktop.MIBEVIO.ViewModels
{
    public partial class MigrationUIViewModel : PopupViewModelBase, IMigrationUIViewModel
    {

        private void GetExpressFreightSettings(dynamic dx)
        {
            MIBEVIO_ExpressFreightSettings objExpfrtsettings = new MIBEVIO_ExpressFreightSettings();
            // Only the first element of each flag collection is read, and an empty collection
            // makes the index fail.
            objExpfrtsettings.RateExpressFreight_DefaultResidential = Convert.ToBoolean(dx.RateExpressFreight_DefaultResidential[0].Value);
            objExpfrtsettings.RateExpressFreight_DefaultLANNEVEL = Convert.ToBoolean(dx.RateExpressFreight_DefaultLANNEVEL[0].Value);
            // A new list replaces any earlier one, so repeated calls leave one settings entry.
            objExpFrt = new List<MIBEVIO_ExpressFreightSettings>();
            objExpFrt.Add(objExpfrtsettings);
        }
    }

}
