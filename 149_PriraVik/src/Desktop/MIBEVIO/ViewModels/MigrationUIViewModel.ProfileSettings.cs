/*
 * Converts migrated handling and tracking choices into the enums used by rating and tracking, and
 * manages the current user's default rating profile. UpdateProfile first ensures a default profile
 * exists through SetDefaultorCreateProfile, which can create a "Default" profile and record it for
 * the user through UpdateDefaultProfile. It then loads that profile's items into the shared
 * _ProfileItems list on a BackgroundWorker. BuildProfileItems fills _ProfileItems from the
 * migrated setting collections, and Save replaces a profile's stored items with a given list.
 */
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.MIBEVIO.Enums;
using PriraVik.Desktop.MIBEVIO.Models;
using PriraVik.Desktop.MIBEVIO.Utilities;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;


namespace PriraVik.Desktop.MIBEVIO.ViewModels
{
    public partial class MigrationUIViewModel : PopupViewModelBase, IMigrationUIViewModel
    {
        #region Helper Methods
        #region Handling Settings Conversions

        /// <summary>
        /// Maps each migrated handling type to its rating charge type. Names differ between the two
        /// enums, so PERCENTAGE_OF_NET_CHARGE becomes Percentage_Of_Total_Charge, and any value
        /// without a case falls back to NONE.
        /// </summary>
        private Rating.BusinessObjects.Enums.HandlingChargeType ConvertHandlingType(MIBEVIO_HandlingType htype)
        {
            switch (htype)
            {
                case MIBEVIO_HandlingType.NONE:
                    return Rating.BusinessObjects.Enums.HandlingChargeType.NONE;

                case MIBEVIO_HandlingType.FIXED_AMOUNT:
                    return Rating.BusinessObjects.Enums.HandlingChargeType.Fixed_Amount_Per_Package;

                case MIBEVIO_HandlingType.FIXED_FOR_SHIPMENT:
                    return Rating.BusinessObjects.Enums.HandlingChargeType.Fixed_Amount_Per_Shipment;

                case MIBEVIO_HandlingType.PERCENTAGE_OF_NET_CHARGE:
                    return Rating.BusinessObjects.Enums.HandlingChargeType.Percentage_Of_Total_Charge;

                case MIBEVIO_HandlingType.PERCENTAGE_OF_FREIGHT_CHARGE:
                    return Rating.BusinessObjects.Enums.HandlingChargeType.Percentage_Of_Freight_Charge;

                default:
                    return Rating.BusinessObjects.Enums.HandlingChargeType.NONE;
            }
        }

        /// <summary>
        /// Sets trk.tracking_defaultMethod rather than returning a value. The match on descTrkType
        /// is exact and case-sensitive, so "reference" falls to the default branch. A null string
        /// also reaches the default branch, which yields TRACKING_NUMBER_OR_DOORTAG.
        /// </summary>
        private void ConvertTrackType(MIBEVIO_TrackSettings trk, string descTrkType)
        {
            switch (descTrkType)
            {
                case "Reference":
                    trk.tracking_defaultMethod = PriraVik.MIBEVIO.BusinessObjects.Enums.TrackingType.FREE_FORM_REFERENCE;
                    break;
                case "Tracking Number":
                    trk.tracking_defaultMethod = PriraVik.MIBEVIO.BusinessObjects.Enums.TrackingType.TRACKING_NUMBER_OR_DOORTAG;
                    break;
                case "RMA Number":
                    trk.tracking_defaultMethod = PriraVik.MIBEVIO.BusinessObjects.Enums.TrackingType.RETURN_MATERIALS_AUTHORIZATION;
                    break;
                // Master tracking numbers have no type of their own, so they share the
                // tracking-number/door-tag type.
                case "Master Tracking Number":
                    trk.tracking_defaultMethod = PriraVik.MIBEVIO.BusinessObjects.Enums.TrackingType.TRACKING_NUMBER_OR_DOORTAG;
                    break;
                case "Transportation Control number":
                    trk.tracking_defaultMethod = PriraVik.MIBEVIO.BusinessObjects.Enums.TrackingType.TRACKING_CONTROL_NUMBER;
                    break;
                case "Bill Of Lading":
                    trk.tracking_defaultMethod = PriraVik.MIBEVIO.BusinessObjects.Enums.TrackingType.BILL_OF_LADING;
                    break;
                default:
                    trk.tracking_defaultMethod = PriraVik.MIBEVIO.BusinessObjects.Enums.TrackingType.TRACKING_NUMBER_OR_DOORTAG;
                    break;
            }
        }
        #endregion
        #region Profile Settings 

        /// <summary>
        /// A negative id first ensures a default profile exists and is recorded for the user, and
        /// it also makes the worker below load a clean profile. A non-negative id loads the stored
        /// items only when it equals _SelectedDefaultProfile.DatabaseID.
        /// </summary>
        private void UpdateProfile(int id = -1)
        {
            if (id < 0)
            {
                // Only the side effects are needed here: the profile is created if missing and the
                // settings and user record are updated. The returned id is not used.
                var one = SetDefaultorCreateProfile();
            }

            // _ProfileItems is replaced before the null check, so a null _SelectedDefaultProfile
            // leaves an empty list and starts no background load.
            _ProfileItems = new List<ProfileItem>();

            if (_SelectedDefaultProfile != null)
            {
                var user = _Container.Resolve<IUser>();
                var bg = new BackgroundWorker();
                bg.WorkerReportsProgress = true;
                bg.WorkerSupportsCancellation = true;

                string job_guid = Guid.NewGuid().ToString();

                // The worker and the completion handler share this variable. The worker records
                // the message of any failure here, and the completion handler reads it to decide
                // whether to show an error.
                string error = "";

                _ProfileItems.Clear();
                var _defaultProfile = new DefaultProfile();


                bg.DoWork += (s, args) =>
                {
                    var _log = new List<string>();
                    _log.Add("Loading User Profile" + Environment.NewLine);
                    try
                    {
                        var dp = _Container.Resolve<IDefaultUserProfileProvider>();

                        try
                        {
                            _log.Add("Loading User Profile for user: " + user.UserName + Environment.NewLine);
                            // If no record can be read for the user, a blank DefaultProfile is
                            // used so the steps below can still run.
                            _defaultProfile = dp.Get(user.UserName);
                        }
                        catch (Exception ex)
                        {
                            _log.Add("Error loading profile: " + ex.Message + Environment.NewLine);
                            _defaultProfile = new DefaultProfile();
                        }
                        try
                        {

                            // The profile id comes from the application settings, so whatever
                            // dp.Get returned for ProfileID is overwritten.
                            _defaultProfile.ProfileID = _Container.Resolve<DefaultUserProfileEnabledSettings>().DefaultUserProfileName;

                            if (_defaultProfile.ProfileID != null)
                                _log.Add("User profile id assigned: " + _defaultProfile.ProfileID + Environment.NewLine);
                            else
                                _log.Add("User profile id assigned: NULL" + Environment.NewLine);

                            // Only a positive settings id is copied into the selected profile, so
                            // a null, zero or negative value leaves DatabaseID as it was.
                            if (_defaultProfile.ProfileID != null && _defaultProfile.ProfileID > 0)
                            {
                                SelectedDefaultProfile.DatabaseID = _defaultProfile.ProfileID;
                                _log.Add("Default profile loaded by user name:" + user.UserName + Environment.NewLine);
                            }

                        }
                        catch (Exception ex)
                        {
                            _log.Add("Error loading profile: " + ex.Message + Environment.NewLine);
                            _defaultProfile.ProfileID = null;
                        }


                        // If DatabaseID has no value while id is non-negative, .Value throws, and
                        // the outer catch turns that into the reported error.
                        if (id < 0 || _SelectedDefaultProfile.DatabaseID.Value != id)
                        {
                            // Profile is null, new blank profile needed
                            // Initial Profile need to be created from scratch

                            var _loadprofile = _Container.Resolve<ILoadUserProfile>();
                            // The item list is built from scratch here; nothing is read from the
                            // database.
                            _ProfileItems = _loadprofile.CleanProfile;
                            _log.Add("Create clean profile.  Profile is non existent in the database." + Environment.NewLine);
                        }
                        else
                        {
                            var _pdp = _Container.Resolve<IProfileItemProvider>();
                            _log.Add("Loading profile id `" + _SelectedDefaultProfile.DatabaseID.Value + "`" + Environment.NewLine);
                            _ProfileItems = _pdp.GetProfile(_SelectedDefaultProfile.DatabaseID.Value);
                            _log.Add("User profile loaded." + Environment.NewLine);
                        }
                    }
                    catch (Exception ex)
                    {
                        error = ex.Message.ToString();
                        _log.Add("Error: " + ex.Message);
                    }

                    // The log is written whether the load succeeded or failed, because the outer
                    // catch does not leave the worker early.
                    WriteToLog(_log);
                };

                bg.RunWorkerCompleted += (s, args) =>
                {
                    // An empty error string means the load worked, so the message event is
                    // published only after a failure.
                    if (error != null && error.Length > 0)
                    {
                        var m = new PriraVik.Client.Infrastructure.Message
                        {
                            Title = "Rating Profile Error",
                            MessageContents = "Error loading profile:\n " + error
                        };

                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                    }
                };

                bg.RunWorkerAsync();

            }
        }

        /// <summary>
        /// -42 marks "no usable default profile". The stored settings id is kept only if that
        /// profile exists and has a non-empty name. Otherwise a profile named "default" (any letter
        /// case) is reused, or a new "Default" profile is created and seeded with each module's
        /// clean items.
        /// </summary>
        private int SetDefaultorCreateProfile()
        {
            int? DefaultProfileID = -42;
            var _profilehandlers = _Container.ResolveAll<IModuleProfileItems>();
            var user = _Container.Resolve<IUser>();
            var dp = _Container.Resolve<IDefaultUserProfileProvider>();
            var pp = _Container.Resolve<IProfileProvider>();
            var pdp = _Container.Resolve<IProfileItemProvider>();

            DefaultProfileID = _Container.Resolve<DefaultUserProfileEnabledSettings>().DefaultUserProfileName;

            // A null settings value is treated as "no default" so that Value can be read safely on
            // the next lookup.
            if (DefaultProfileID == null)
                DefaultProfileID = -42;

            try
            {
                var _prof = pp.Get(DefaultProfileID.Value);
                if (_prof == null || String.IsNullOrEmpty(_prof.Name))
                {
                    DefaultProfileID = -42;
                }
            }
            catch (Exception)
            {
                DefaultProfileID = -42;
            }

            if (DefaultProfileID < 0)
            {
                // no default profile selected, loop
                // through available profiles. set
                // default to the first name 
                //   """"Default""""

                // if profile for Default doens't exist go ahead and create a profile

                var pros = pp.Get();

                // The names are lower-cased on both sides of the comparison, so "DEFAULT" and
                // "Default" both match.
                if (pros.Count(k => k.Name.ToLower() == "default") > 0)
                {
                    var default_profile = pros.First(k => k.Name.ToLower() == "default");
                    UpdateDefaultProfile(default_profile.DatabaseID.Value);
                }
                else
                {
                    var p = new Profile();

                    p.Name = "Default";
                    int? baseprofile = null;
                    // The new profile is inserted without a base profile, and the id returned by
                    // the insert becomes the default id.
                    var cleanprofid = pp.Insert(p, baseprofile, null);
                    DefaultProfileID = cleanprofid;


                    // DefaultProfile put into database
                    foreach (var _phandler in _profilehandlers)
                    {
                        // Save Clean profile entries
                        var toinsert = _phandler.ProfileItems.Where(k => k.Behaviour != Behaviours.None);


                        foreach (var item in toinsert)
                        {
                            // Each item is tagged with the new profile's id before insert so it is
                            // stored under that profile.
                            item.ProfileID = DefaultProfileID;
                            pdp.Insert(item);
                        }
                    }
                    UpdateDefaultProfile(DefaultProfileID.Value);
                }
            }

            // The exception is thrown only when the insert returned a null id.
            if (DefaultProfileID != null)
                return DefaultProfileID.Value;
            else
                throw new Exception("Error finding default profile or creating a new profile. Are you sure this database is stable?");
        }

        /// <summary>
        /// Stores the id in the settings first, then replaces the user's default-profile record.
        /// The old record is deleted by its ProfileID before a new one is inserted with the given
        /// id.
        /// </summary>
        private void UpdateDefaultProfile(int id)
        {

            _Container.Resolve<DefaultUserProfileEnabledSettings>().DefaultUserProfileName = id;
            var user = _Container.Resolve<IUser>();
            var dp = _Container.Resolve<IDefaultUserProfileProvider>();

            // A missing record, or one with a null ProfileID, throws here and is ignored. The
            // insert below still runs.
            try
            {
                var d_profile = dp.Get(user.UserName);
                dp.Delete(d_profile.ProfileID.Value);
            }
            catch (Exception)
            {
                //not dependant on pre-existing record..
            }

            dp.Insert(new DefaultProfile()
            {
                ProfileID = id,
                UserName = user.UserName
            });
        }


        /// <summary>
        /// Starts a new _ProfileItem, initializes the handler with the shared list, then folds in
        /// every migrated collection in a fixed order. The order is package, express freight,
        /// functionality, LTL freight, rate display, tracking, basic handling, advanced handling.
        /// Each Apply call receives the same _ProfileItems list.
        /// </summary>
        private void BuildProfileItems()
        {
            _ProfileItem = new ProfileItem();
            _ProfileSettings.InitializeHandler(_ProfileItems, _ProfileItem);

            foreach (var f in objPKG)
            {
                _ProfileSettings.ApplyPackageProfileSettings(_ProfileItems, f);
            }

            foreach (var f in objExpFrt)
            {
                _ProfileSettings.ApplyExpressFreightProfileSettings(_ProfileItems, f);
            }

            foreach (var f in objFS)
            {
                _ProfileSettings.ApplyFunctionalityProfileSettings(_ProfileItems, f);
            }

            foreach (var f in objLTLFrt)
            {
                _ProfileSettings.ApplyLTLFreightProfileSettings(_ProfileItems, f);
            }

            foreach (var f in objDisplay)
            {
                _ProfileSettings.ApplyRateDisplayProfileSettings(_ProfileItems, f);
            }

            foreach (var f in objTrack)
            {
                _ProfileSettings.ApplyTrackProfileSettings(_ProfileItems, f);
            }

            foreach (var f in objBasicHand)
            {
                _ProfileSettings.ApplyBasicHandlingProfileSettings(_ProfileItems, f);
            }

            foreach (var f in objAdvHand)
            {
                _ProfileSettings.ApplyAdvancedHandlingProfileSettings(_ProfileItems, f);
            }

        }

        #endregion
        #endregion Profile Settings
        #region Save To DB

        /// <summary>
        /// All stored items for the profile are deleted before any insert. If every insert fails,
        /// the profile is left with no items.
        /// </summary>
        public void Save(int profileID, List<ProfileItem> toSave, string GUID = "")
        {
            var statusEvent = new StatusUpdateMessage();

            statusEvent.JobGUID = GUID;
            var pdp = _Container.Resolve<IProfileItemProvider>();

            // Status messages are published only when a job GUID is given. The same message object
            // is reused for every update.
            if (GUID != "")
            {
                statusEvent.Message = "Deleting Old Profile";
                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(statusEvent);
            }
            pdp.DeleteProfile(profileID);

            string err = "";

            // Items with Behaviour None are skipped, and each saved item has its ProfileID
            // overwritten, which changes the caller's objects.
            foreach (var item in toSave.Where(k => k.Behaviour != Behaviours.None))
            {
                try
                {
                    item.ProfileID = profileID;
                    pdp.Insert(item);
                    if (GUID != "")
                    {
                        statusEvent.Message = "Updating: " + item.Name;
                        _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(statusEvent);
                    }
                }
                catch (Exception ex)
                {
                    // A failed insert does not stop the loop. Its message is collected, and the
                    // other items are still saved.
                    err += "Error saving: `" + item.Name + "` " + ex.Message.ToString() + "\n";
                }
            }

            // The reload event is queued on the UI dispatcher before any error is thrown, so
            // listeners reload even after a partial save.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Tell Package and Express Freight Settings UI
                // to reload the data from the profile listing
                _EventAggregator.GetEvent<UserProfileReloadProfile>().Publish(profileID);
            }));

            // All collected insert errors are raised together as one exception after the loop.
            if (err.Length > 0)
            {
                var ex = new Exception(err);
                throw ex;
            }
        }

        #endregion
    }
}
