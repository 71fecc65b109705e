/*
 * Reads the basic-mode handling options from a dynamically typed configuration object into one
 * MIBEVIO_HandlingSettings instance and stores it as the only entry of objBasicHand. Each setting
 * is read as the Value of the first element of a same-named member of the configuration. The
 * application type is read first. Then come four sections: Ground, Express, Express Freight and
 * LTL. Each is gated by its own enabled flag and holds two handling type and amount pairs, and
 * enum names pass through ConvertApplicationType or ConvertHandlingType before being stored.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Commands;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.MIBEVIO.Models;
using PriraVik.Desktop.MIBEVIO.Enums;

namespace PriraVik.Desktop.MIBEVIO.ViewModels
{
    public partial class MigrationUIViewModel : PopupViewModelBase, IMigrationUIViewModel
    {
        #region BASIC Mode Values set, based on Basic or SME App Type

        /// <summary>
        /// Because _config is dynamic, member names are bound only at runtime. A missing member, an
        /// empty collection or a Value that Convert cannot turn into a Boolean or decimal throws.
        /// Since objBasicHand is assigned only at the end, such a failure leaves its earlier
        /// contents in place.
        /// </summary>
        private void GetBasicHandlingSettings(dynamic _config)
        {
            MIBEVIO_HandlingSettings _tempHandlingSettings = new MIBEVIO_HandlingSettings();

            MIBEVIO_ApplicationType _appType = MIBEVIO_ApplicationType.Basic;
            // The Boolean result of Enum.TryParse is not checked, so an unrecognised name does not
            // stop the method; the enum type is inferred from _appType.
            Enum.TryParse(_config.SelectedHandlingType[0].Value, out _appType);
            _tempHandlingSettings.SelectedHandlingType = ConvertApplicationType(_appType); 

            MIBEVIO_HandlingType _handType = MIBEVIO_HandlingType.NONE;

            //Ground
            _tempHandlingSettings.RatePackage_GroundHandlingEnabled = Convert.ToBoolean(_config.RatePackage_GroundHandlingEnabled[0].Value);
            // When the flag is false, no Ground type or amount is read or assigned, so those
            // fields keep whatever the new MIBEVIO_HandlingSettings holds; the three sections
            // below follow the same rule.
            if (_tempHandlingSettings.RatePackage_GroundHandlingEnabled)
            {
                Enum.TryParse(_config.RatePackage_GroundHandlingType[0].Value, out _handType);
                _tempHandlingSettings.RatePackage_GroundHandlingType = ConvertHandlingType(_handType);
                // For a string Value, Convert.ToDecimal parses with the current culture, so "1.50"
                // becomes 1.50 only where the period is the decimal separator.
                _tempHandlingSettings.RatePackage_GroundHandlingAmount = Convert.ToDecimal(_config.RatePackage_GroundHandlingAmount[0].Value);
                _handType = MIBEVIO_HandlingType.NONE;
                // The second type and amount pair comes from its own config members, so a section
                // can carry two separate handling charges.
                Enum.TryParse(_config.RatePackage_GroundHandlingType2[0].Value, out _handType);
                _tempHandlingSettings.RatePackage_GroundHandlingType2 = ConvertHandlingType(_handType);
                _tempHandlingSettings.RatePackage_GroundHandlingAmount2 = Convert.ToDecimal(_config.RatePackage_GroundHandlingAmount2[0].Value);
            }

            //Express
            _tempHandlingSettings.RatePackage_ExpressHandlingEnabled = Convert.ToBoolean(_config.RatePackage_ExpressHandlingEnabled[0].Value);
            if (_tempHandlingSettings.RatePackage_ExpressHandlingEnabled)
            {
                _handType = MIBEVIO_HandlingType.NONE;
                Enum.TryParse(_config.RatePackage_ExpressHandlingType[0].Value, out _handType);
                _tempHandlingSettings.RatePackage_ExpressHandlingType = ConvertHandlingType(_handType);
                _tempHandlingSettings.RatePackage_ExpressHandlingAmount = Convert.ToDecimal(_config.RatePackage_ExpressHandlingAmount[0].Value);
                _handType = MIBEVIO_HandlingType.NONE;
                Enum.TryParse(_config.RatePackage_ExpressHandlingType2[0].Value, out _handType);
                _tempHandlingSettings.RatePackage_ExpressHandlingType2 = ConvertHandlingType(_handType);
                _tempHandlingSettings.RatePackage_ExpressHandlingAmount2 = Convert.ToDecimal(_config.RatePackage_ExpressHandlingAmount2[0].Value);
            }

            //Exp Freight
            _tempHandlingSettings.RateExpressFreight_ExpressFreightHandlingEnabled = Convert.ToBoolean(_config.RateExpressFreight_ExpressFreightHandlingEnabled[0].Value);
            if (_tempHandlingSettings.RateExpressFreight_ExpressFreightHandlingEnabled)
            {
                _handType = MIBEVIO_HandlingType.NONE;
                Enum.TryParse(_config.RateExpressFreight_ExpressFreightHandlingType[0].Value, out _handType);
                _tempHandlingSettings.RateExpressFreight_ExpressFreightHandlingType = ConvertHandlingType(_handType);
                _tempHandlingSettings.RateExpressFreight_ExpressFreightHandlingAmount = Convert.ToDecimal(_config.RateExpressFreight_ExpressFreightHandlingAmount[0].Value);
                _handType = MIBEVIO_HandlingType.NONE;
                Enum.TryParse(_config.RateExpressFreight_ExpressFreightHandlingType2[0].Value, out _handType);
                _tempHandlingSettings.RateExpressFreight_ExpressFreightHandlingType2 = ConvertHandlingType(_handType);
                _tempHandlingSettings.RateExpressFreight_ExpressFreightHandlingAmount2 = Convert.ToDecimal(_config.RateExpressFreight_ExpressFreightHandlingAmount2[0].Value);
            }

            //LTL
            _tempHandlingSettings.RateLTL_HandlingEnabled = Convert.ToBoolean(_config.RateLTL_HandlingEnabled[0].Value);
            if (_tempHandlingSettings.RateLTL_HandlingEnabled)
            {
                _handType = MIBEVIO_HandlingType.NONE;
                Enum.TryParse(_config.RateLTL_HandlingType[0].Value, out _handType);
                _tempHandlingSettings.RateLTL_HandlingType = ConvertHandlingType(_handType);
                _tempHandlingSettings.RateLTL_HandlingAmount = Convert.ToDecimal(_config.RateLTL_HandlingAmount[0].Value);
                _handType = MIBEVIO_HandlingType.NONE;
                Enum.TryParse(_config.RateLTL_HandlingType2[0].Value, out _handType);
                _tempHandlingSettings.RateLTL_HandlingType2 = ConvertHandlingType(_handType);
                _tempHandlingSettings.RateLTL_HandlingAmount2 = Convert.ToDecimal(_config.RateLTL_HandlingAmount2[0].Value);
            }

            // A fresh list replaces any earlier one, so repeated calls leave exactly one settings
            // object instead of adding entries.
            objBasicHand = new List<MIBEVIO_HandlingSettings>();
            objBasicHand.Add(_tempHandlingSettings);
        }

        #endregion BASIC Mode Values set
	}
}
