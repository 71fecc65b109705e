using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using Unity;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The shipping screen's user profiles and article lists: the members its other parts call
    /// (LoadProfiles, UpdateProfile, ApplyProfile, ApplyProfileHistory, SetCursorField), built as
    /// the commercial invoice screen of this module builds its own profiles.
    /// </summary>
    public partial class MainViewModel
    {
        private ObservableCollection<string> _ArticlesIDs;
        private ObservableCollection<string> _ArticlesDescriptions;

        /// <summary>The codes of the stored articles, in the order of ArticlesDescriptions.</summary>
        public ObservableCollection<string> ArticlesIDs
        {
            get { return _ArticlesIDs; }
            set { _ArticlesIDs = value; OnPropertyChanged("ArticlesIDs"); }
        }

        /// <summary>The descriptions of the stored articles, in the order of ArticlesIDs.</summary>
        public ObservableCollection<string> ArticlesDescriptions
        {
            get { return _ArticlesDescriptions; }
            set { _ArticlesDescriptions = value; OnPropertyChanged("ArticlesDescriptions"); }
        }

        /// <summary>The profiles the signed-in user may choose.</summary>
        public ObservableCollection<Profile> UserProfiles
        {
            get { return _UserProfiles; }
            set { _UserProfiles = value; OnPropertyChanged("UserProfiles"); }
        }

        /// <summary>The chosen profile: choosing one with an id applies it.</summary>
        public Profile UserProfile
        {
            get { return _UserProfile; }
            set
            {
                _UserProfile = value;
                OnPropertyChanged("UserProfile");
                if (_UserProfile != null && _UserProfile.DatabaseID.HasValue) UpdateProfile(_UserProfile.DatabaseID.Value);
            }
        }

        /// <summary>
        /// Loads the user's and the user's groups' profiles off the UI thread, then selects the
        /// user's default profile (or the first by name) on the UI thread.
        /// </summary>
        private void LoadProfiles()
        {
            int? userId = null;
            List<int> groups = new List<int>();
            var user = _Container.Resolve<PriraVik.Client.Infrastructure.Authentication.IUser>();
            if (user != null && user.IsAuthenticated)
            {
                userId = user.UserId;
                foreach (PriraVik.Client.Infrastructure.Authentication.Group group in user.Groups) if (group.GroupId.HasValue) groups.Add(group.GroupId.Value);
            }

            List<Profile> items = new List<Profile>();
            DefaultProfile defaultProfile = null;
            Task.Run(() =>
            {
                try
                {
                    items = _Container.Resolve<IProfileProvider>().Get(userId, groups, true);
                    if (items.Count == 0) items.Add(new Profile() { DatabaseID = null, Name = "None" });
                    if (user != null) defaultProfile = _Container.Resolve<IDefaultUserProfileProvider>().Get(user.UserName);
                }
                catch (Exception ex)
                {
                    string message = "Method: LoadProfiles" + Environment.NewLine + "Error" + Environment.NewLine;
                    FormatException(ref message, ex);
                    Log(message, Priority.Medium, TraceEventType.Error);
                }
            }).ContinueWith(antecedent => _Dispatcher.BeginInvoke(new Action(() =>
            {
                UserProfiles = new ObservableCollection<Profile>(items.OrderBy(k => k.Name));
                Profile chosen = null;
                if (defaultProfile != null && defaultProfile.ProfileID.HasValue)
                    chosen = UserProfiles.FirstOrDefault(k => k.DatabaseID == defaultProfile.ProfileID);
                // The saved default is restored without being written back as the default.
                _LoadingProfiles = chosen != null;
                UserProfile = chosen ?? UserProfiles.FirstOrDefault();
                _LoadingProfiles = false;
            })));
        }

        /// <summary>
        /// Reloads the items of a profile (the chosen one, or the id a reload event names), saves
        /// the chosen profile as the user's default unless profiles are loading, and applies it.
        /// </summary>
        private void UpdateProfile(int id = -1)
        {
            var user = _Container.Resolve<PriraVik.Client.Infrastructure.Authentication.IUser>();
            bool loading = _LoadingProfiles;
            Task.Run(() =>
            {
                try
                {
                    if (!loading && user != null && _UserProfile != null && _UserProfile.DatabaseID.HasValue && _UserProfile.DatabaseID > -1)
                        _Container.Resolve<IDefaultUserProfileProvider>().AddUpdate(new DefaultProfile() { ProfileID = _UserProfile.DatabaseID.Value, UserName = user.UserName });
                    if (_ProfileService != null) _ProfileService.SetProfileItems(_Container, UserProfile, id);
                }
                catch (Exception ex)
                {
                    _Logger.Log("UpdateProfile" + Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.High, 0, TraceEventType.Information);
                }
            }).ContinueWith(antecedent => _Dispatcher.BeginInvoke(new Action(() => ApplyProfile(""))));
        }

        /// <summary>
        /// Puts the profile's shipping defaults on the screen: default sender and pickup, payment
        /// type, delivery instructions, customs controlled, processing method and group sort.
        /// </summary>
        private void ApplyProfile(string payload)
        {
            if (_ProfileService == null || Shipment == null) return;
            ApplyProfileAddresses();

            PaymentTypes payment;
            if (_ProfileService.ProfileItemEnabled("PaymentType_22F3-4511-A779-07A51F4FB6E8")
                && Enum.TryParse(_ProfileService.ProfileGetString("PaymentType_22F3-4511-A779-07A51F4FB6E8"), out payment))
                Shipment.PaymentType = payment;
            if (_ProfileService.ProfileItemEnabled("DeliveryInstructions_22F3-4511-A779-07A51F4FB6E8"))
                Shipment.DeliveryInstructions = _ProfileService.ProfileGetString("DeliveryInstructions_22F3-4511-A779-07A51F4FB6E8");
            if (_ProfileService.ProfileItemEnabled("CustomsControlled_22F3-4511-A779-07A51F4FB6E8"))
                Shipment.CustomsControlled = _ProfileService.ProfileGetBool("CustomsControlled_22F3-4511-A779-07A51F4FB6E8");

            ProcessingMethod method;
            if (_ProfileService.ProfileItemEnabled(SettingsKeys.Shipping_DefaultProcessingMethod)
                && Enum.TryParse(_ProfileService.ProfileGetString(SettingsKeys.Shipping_DefaultProcessingMethod), out method))
                ProcessingMethod = method;
            GroupShipSortType sort;
            if (_ProfileService.ProfileItemEnabled(SettingsKeys.Shipping_GroupShippingSort)
                && Enum.TryParse(_ProfileService.ProfileGetString(SettingsKeys.Shipping_GroupShippingSort), out sort))
                GroupSortType = sort;
        }

        /// <summary>
        /// The shipping history asks the main screen to reapply the profile (after it cleared the
        /// screen to load a shipment into it).
        /// </summary>
        private void ApplyProfileHistory(string payload)
        {
            ApplyProfile(payload);
        }

        /// <summary>
        /// Puts the cursor on the field chosen for a cleared screen: the Link order ID, or else
        /// the recipient ID.
        /// </summary>
        private void SetCursorField()
        {
            if (ShipScreenFocusManager == null) return;
            ShipScreenFocusManager.Clear();
            if (_SetCursorFieldOnClear == CursorFieldOnClear.OrderID)
                ShipScreenFocusManager.IntegrationID = true;
            else
                ShipScreenFocusManager.RecipientID = true;
        }
    }
}
