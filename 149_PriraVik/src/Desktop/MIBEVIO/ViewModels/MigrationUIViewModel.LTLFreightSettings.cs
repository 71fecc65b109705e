/*
 * Builds one LTL freight settings object from a dynamic source record and stores it as the only
 * item in objLTLFrt. The NMFC class text is turned into a "CLASS_" name, and the packaging, payor
 * role and payment type texts are parsed into enums. Each enum is then handed to its Convert
 * helper to fill the object.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.MIBEVIO.Enums;
using PriraVik.Desktop.MIBEVIO.Models;
using PriraVik.Integration.Business;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PriraVik.Desktop.MIBEVIO.ViewModels
{
    public partial class MigrationUIViewModel : PopupViewModelBase, IMigrationUIViewModel
    {
       /// <summary>
       /// Each call of GetLTLFreightSettings replaces this list, so it holds only the latest
       /// settings.
       /// </summary>
       public  List<MIBEVIO_LTLFreightSettings> objLTLFrt { get; set; }

        private void GetLTLFreightSettings(dynamic dx)
        {
            MIBEVIO_LTLFreightSettings objltlfrtsettings = new MIBEVIO_LTLFreightSettings();
            // Only the first element of each dynamic field is read.
            string strNMFC = dx.RateLTLFreight_NMFCClass[0].Value;

            if (strNMFC.Contains("."))
            {
                // For example, "77.5" becomes "77_5", giving "CLASS_77_5".
                strNMFC = strNMFC.Replace(".", "_");
            }              

            string strClassname="CLASS_"+ strNMFC;
            objltlfrtsettings.RateLTLFreight_NMFCClass = strClassname;


            MIBEVIO_LTLPackagingType enumltlpackagingtype = MIBEVIO_LTLPackagingType.NONE;
            // When parsing fails, Enum.TryParse sets the result to the enum's default value and
            // does not keep the initializer.
            Enum.TryParse(dx.RateLTL_BoxType[0].Value, out enumltlpackagingtype);
            ConvertLTLPackagingType(objltlfrtsettings, enumltlpackagingtype);


            MIBEVIO_LTLPayorRoleType enumltloriginflag = MIBEVIO_LTLPayorRoleType.None;
            Enum.TryParse(dx.RateLTL_ShipperType[0].Value, out enumltloriginflag);
            ConvertLTLPayorRoleType(objltlfrtsettings, enumltloriginflag);


            PaymentTypesLTL enumltlpaytype = default(PaymentTypesLTL);
            Enum.TryParse(dx.RateLTL_PaymentType[0].Value, out enumltlpaytype);
            ConvertLTLShipmentTermsType(objltlfrtsettings, enumltlpaytype);
            
            
            // A new list is created here, so entries from earlier calls are dropped.
            objLTLFrt = new List<MIBEVIO_LTLFreightSettings>();
            objLTLFrt.Add(objltlfrtsettings);
        }




    }//End of MigrationUIViewModel Class

 
}
