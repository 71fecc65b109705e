/*
 * Copies screen flags and the default screen from the first element of each named member of a
 * dynamically typed source into one functionality-settings object, and stores that object as the
 * sole entry of objFS.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Commands;
using PriraVik.Desktop.MIBEVIO.Models;
using PriraVik.Desktop.MIBEVIO.ViewModels;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using PriraVik.Integration.Business.Services;
using PriraVik.Rating.BusinessObjects;
using System.Xml.Serialization;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.MIBEVIO.ViewModels
{
    public partial class MigrationUIViewModel : PopupViewModelBase, IMigrationUIViewModel
    {
        /// <summary>
        /// Each member read must exist on dx with at least one element; otherwise reading it throws
        /// and objFS keeps its previous value.
        /// </summary>
        private void GetFunctionalitySettings(dynamic dx)
        {
            #region Function 1
            MIBEVIO_FunctionalitySettings objMIBEVIO_FS1 = new MIBEVIO_FunctionalitySettings();
            // Convert.ToBoolean accepts a bool or the text "true" or "false" in any letter case;
            // other text throws FormatException.
            objMIBEVIO_FS1.screens_Rating = Convert.ToBoolean(dx.screens_Rating[0].Value);
            objMIBEVIO_FS1.DefaultScreen = Convert.ToString(dx.DefaultScreen[0].Value);

            objMIBEVIO_FS1.screens_RatingPackage = Convert.ToBoolean(dx.screens_RatingPackage[0].Value);
            objMIBEVIO_FS1.screens_RatingExpressFreight = Convert.ToBoolean(dx.screens_RatingExpressFreight[0].Value);
            objMIBEVIO_FS1.screens_RatingTransitTime = Convert.ToBoolean(dx.screens_RatingTransitTime[0].Value);
            objMIBEVIO_FS1.screens_RatingPriraVikFreight = Convert.ToBoolean(dx.screens_RatingPriraVikFreight[0].Value);
            #endregion Function 1
            // Assigning a new list, rather than adding to the existing one, drops the settings
            // from any earlier call.
            objFS = new List<MIBEVIO_FunctionalitySettings>();
            objFS.Add(objMIBEVIO_FS1);
        }
    }
}
