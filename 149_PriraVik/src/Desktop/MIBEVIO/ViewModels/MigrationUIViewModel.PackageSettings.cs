/*
 * Builds one package settings object from a dynamic source whose fields each hold their value at
 * index zero, then stores it as the only entry of objPKG. Boolean flags are converted directly,
 * while enum fields are parsed by name and handed to Convert helpers that apply them to the
 * settings.
 */
using PriraVik.Client.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using Unity;
using System.Data.SqlClient;
using System.Security.Cryptography;
using PriraVik.Rating.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.MIBEVIO.Enums;
using PriraVik.Integration.Business;
using PriraVik.Desktop.MIBEVIO.Models;

namespace PriraVik.Desktop.MIBEVIO.ViewModels
{
    public partial class MigrationUIViewModel : PopupViewModelBase, IMigrationUIViewModel
    {
        /// <summary>
        /// Every field is read as element zero's Value, so a missing field or empty collection
        /// throws out of this method; only the hub lookup below is guarded.
        /// </summary>
        private void GetPackageSettings(dynamic dx)
        {
            //Rate
            MIBEVIO_PackageSettings objPackage = new MIBEVIO_PackageSettings();
            objPackage.RatePackage_DefaultResidential = Convert.ToBoolean(dx.RatePackage_DefaultResidential[0].Value);
            objPackage.RateRequireDimensions = Convert.ToBoolean(dx.RateRequireDimensions[0].Value);

            MIBEVIOServiceType objMIBEVIOService = MIBEVIOServiceType.NONE;
            System.Enum.TryParse(dx.RatePackage_ServiceType[0].Value, out objMIBEVIOService);
            // The parsed service type is applied to the settings by ConvertServiceType rather than
            // assigned directly; the following enum blocks follow the same parse-then-convert
            // pattern.
            ConvertServiceType(objPackage, objMIBEVIOService);

            MIBEVIOPackageType objMIBEVIOPackage = MIBEVIOPackageType.NONE;
            System.Enum.TryParse(dx.RatePackage_PackageType[0].Value, out objMIBEVIOPackage);
            ConvertPackageType(objPackage, objMIBEVIOPackage);

            MIBEVIOSignatureType objMIBEVIOSignature = MIBEVIOSignatureType.NONE;
            System.Enum.TryParse(dx.RatePackage_SpecialServices_SignatureOptions[0].Value, out objMIBEVIOSignature);
            ConvertSignatureType(objPackage, objMIBEVIOSignature);

            MIBEVIOReturnType objMIBEVIOReturn = MIBEVIOReturnType.None;
            System.Enum.TryParse(dx.RatePackage_SpecialServices_ReturnOptions[0].Value, out objMIBEVIOReturn);
            ConvertReturnType(objPackage, objMIBEVIOReturn);

            // Unlike the other enums, drop-off starts at Regular_Pickup instead of NONE.
            MIBEVIODropOffType objMIBEVIODropOff = MIBEVIODropOffType.Regular_Pickup;
            System.Enum.TryParse(dx.RatePackage_DropOffType[0].Value, out objMIBEVIODropOff);
            ConvertDropOffType(objPackage, objMIBEVIODropOff);

            CurrencyOptions objCurrency = CurrencyOptions.NONE;
            System.Enum.TryParse(dx.DefaultCurrencyType[0].Value, out objCurrency);
            // Currency is the one parsed enum assigned directly, with no Convert helper.
            objPackage.DefaultCurrencyType = objCurrency;

            MIBEVIO_BrokerType broker= MIBEVIO_BrokerType.NONE;
            System.Enum.TryParse(dx.Rate_BrokerType[0].Value, out broker);
            ConvertBrokerType(objPackage, broker);

            objPackage.RatePackage_DefaultLANNEVEL = Convert.ToBoolean(dx.RatePackage_DefaultLANNEVEL[0].Value);
            objPackage.RateSmartPost = Convert.ToBoolean(dx.RateSmartpost[0].Value);

            MIBEVIO_SmartPostEndorsements smartPostE = MIBEVIO_SmartPostEndorsements.NONE;
            System.Enum.TryParse(dx.RateSmartPostEndoresement[0].Value, out smartPostE);
            ConvertSmartPostEndorsementType(objPackage, smartPostE);

            try
            {
                // Keeps only the first semicolon-separated ID, trimmed; for example "5185; 5303"
                // gives "5185".
                string signleID = ((string)dx.RateSmartPostHubIDs[0].Value).Split(Convert.ToChar(";"))[0].Trim();
                // First throws when no hub starts with that ID, and the empty catch then leaves
                // RateSmartPostHubIDs at whatever the new settings object holds.
                objPackage.RateSmartPostHubIDs = Hubs.First(k => k.StartsWith(signleID));
            }
            catch (Exception)
            {

            }
            // A new list replaces any earlier one, so after this call objPKG holds just this
            // settings object.
            objPKG = new List<MIBEVIO_PackageSettings>();
            objPKG.Add(objPackage);

        }
    }
}
