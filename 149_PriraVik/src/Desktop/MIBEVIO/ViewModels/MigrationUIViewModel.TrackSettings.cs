/*
 * Reads tracking settings from a dynamic source into one MIBEVIO_TrackSettings and stores it as
 * the only entry of objTrack. Each field is read from the `[0].Value` of the matching member of
 * `dx`. The default method text is normalized before ConvertTrackType applies it to the object.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.EnumHelpers;
using PriraVik.BusinessObjects;

using PriraVik.Desktop.MIBEVIO.Enums;

using PriraVik.Desktop.MIBEVIO.Models;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.MIBEVIO.ViewModels
{
    public partial class MigrationUIViewModel : PopupViewModelBase, IMigrationUIViewModel
    {
        #region GetTrackSettings
        /// <summary>
        /// Only the first element of each member of `dx` is read, and any other elements are
        /// ignored.
        /// </summary>
        private void GetTrackSettings(dynamic dx)
        {
            MIBEVIO_TrackSettings obj = new MIBEVIO_TrackSettings();

            obj.tracking_ImagePath = dx.tracking_ImagePath[0].Value;

            MIBEVIO_TrackingType trackingType = MIBEVIO_TrackingType.Tracking_Number;
            string trackType;

            // A name that matches an MIBEVIO_TrackingType member is swapped for its description.
            // Any other text is passed through as it stands.
            if (Enum.TryParse(dx.tracking_defaultMethod[0].Value, out trackingType))
                trackType = EnumGetDescription.GetDescription(trackingType);
            else
                trackType = dx.tracking_defaultMethod[0].Value;


            ConvertTrackType(obj, trackType);


            // When Value is a string, Convert.ToBoolean accepts "True" or "False" in any case and
            // throws for other text.
            obj.tracking_DetailScans = Convert.ToBoolean(dx.tracking_DetailScans[0].Value);
            obj.tracking_TrackUsingThirdPartyAccounts = Convert.ToBoolean(dx.tracking_TrackUsingThirdPartyAccounts[0].Value);


            // A new list replaces any earlier one, so after repeated calls only the latest
            // settings remain.
            objTrack = new List<MIBEVIO_TrackSettings>();
            objTrack.Add(obj);

        }

        #endregion

    }
}
