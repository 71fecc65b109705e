/*
 * Handles application events that open the batch integration popup, react to link hot keys and
 * apply a user-level integration profile. The constructor subscribes every handler through the
 * Prism event aggregator, so nothing runs until those events are published. Batch edits and the
 * profile lookup both resolve an ISettingsContext from the Unity container to choose a settings
 * level and an ID: machine name or user name. Batch popups are opened indirectly by publishing
 * OpenPopupWindow with a configured view model, and an optional password prompt gates that step.
 * Link hot keys are registered once, on the first sender ID change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using System.ComponentModel;
using System.Windows;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Desktop.Integration.GUI.Services;
using PriraVik.Desktop.Integration.GUI.Models;

namespace PriraVik.Desktop.Integration.GUI
{
    public class HandleBatchEdit : INotifyPropertyChanged, IHandleRegistrationsAndBatch
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        /// <summary>
        /// Set after the first hot key registration so later sender ID changes do not register the
        /// hot keys again.
        /// </summary>
        bool _LoadedHotKeys = false;

        public HandleBatchEdit(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _EventAggregator = eventaggregator;
            _Container = container;

            // Which ShowBatch overload handles each event is chosen by that event's payload type,
            // EditBatchPayload or string.
            _EventAggregator.GetEvent<EditBatchesEvent>().Subscribe(ShowBatch);
            _EventAggregator.GetEvent<EditBatchesByGroupingIDEvent>().Subscribe(ShowBatch);
            _EventAggregator.GetEvent<HotKeyEvent>().Subscribe(HandleHotKey);
            _EventAggregator.GetEvent<SelectedSenderIDChanged>().Subscribe(RegisterPostLoadItems);

            _EventAggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Subscribe(ToolboxLoadComplete);
        }

        /// <summary>
        /// The string payload is ignored; the event only signals that loading has finished.
        /// </summary>
        private void ToolboxLoadComplete(string s)
        {
            this.SetUserLevelIntegration();
        }

        private void SetUserLevelIntegration()
        {
            // If the context's level is neither Machine nor User, the ID stays an empty string.
            string id = "";
            ISettingsContext context = _Container.Resolve<ISettingsContext>();
            if (context == null)
            {
                id = Environment.MachineName;
            }
            else
            {
                SettingsImplementationLevel level = context.ImplementationLevel;

                if (context.ImplementationLevel == SettingsImplementationLevel.Machine)
                {
                    id = context.MachineName;
                }
                else if (context.ImplementationLevel == SettingsImplementationLevel.User)
                {
                    id = context.UserName;
                }
            }


            MachineLevelIntegrationSettings settings = _Container.Resolve<MachineLevelIntegrationSettings>();
            // The settings are always loaded at User level, whatever level the context reports.
            settings.Load(SettingsImplementationLevel.User, id);

            // First throws if no setting has the key. Every occurrence of "Wizard:" is removed,
            // then the result is trimmed, so "Wizard: Sales " becomes "Sales".
            string profilename = settings.Values.First<PriraVik.Client.Infrastructure.Settings.SettingItem>(k => k.Key == "usrLvlLinkPrfl_Name").Value.Replace("Wizard:", "").Trim();
            bool enabled = settings.Values.First<SettingItem>(k => k.Key == "UsrLvlLinkPrfl_Enabled").ValueBool;

            if (enabled == true)
            {
                BackgroundWorker worker = new BackgroundWorker()
                {
                    WorkerReportsProgress = true,
                    WorkerSupportsCancellation = false,
                    
                };

                // The background work only waits 500 ms, so the profile change is published about
                // half a second after this method returns.
                worker.DoWork += (s, args) =>
                {
                    System.Threading.Thread.Sleep(500);
                };

                worker.RunWorkerCompleted += (s, args) =>
                {

                    this._EventAggregator.GetEvent<IntegrationChangeProfileByName>().Publish(profilename);

                };

                worker.RunWorkerAsync();
            }

        }

        private void ShowBatch(EditBatchPayload payload)
        {
            var level = SettingsImplementationLevel.None;
            var defaultID = "";

            ISettingsContext context = this._Container.Resolve<ISettingsContext>();
            if (context == null)
            {
                // Without a settings context, batch settings are read at Machine level keyed by
                // this computer's name.
                level = SettingsImplementationLevel.Machine;
                defaultID = Environment.MachineName;
            }
            else
            {
                level = context.ImplementationLevel;

                if (context.ImplementationLevel == SettingsImplementationLevel.Machine)
                {
                    defaultID = context.MachineName;
                }
                else if (context.ImplementationLevel == SettingsImplementationLevel.User)
                {
                    defaultID = context.UserName;
                }
            }

            var passwordProtect = false;
            var settings = _Container.Resolve<BatchProfileSettings>();
            if (settings != null)
            {
                settings.Load(level, defaultID);
                passwordProtect = settings.PasswordProtectBatchProfile;
            }

            

            // canShow is written in DoWork and read in RunWorkerCompleted, which runs only after
            // DoWork has finished; a false result from the password box means no popup opens.
            if (passwordProtect)
            {
                var passwordbox = this._Container.Resolve<ICICPasswordBoxService>();
                
                var worker = new BackgroundWorker();
                bool canShow = false;
                worker.DoWork += (s, args) =>
                {
                    canShow = passwordbox.Show();
                };

                worker.RunWorkerCompleted += (s, args) =>
                {
                    if (canShow)
                        ShowTheBatch(payload);

                };

                worker.RunWorkerAsync();

            }
            else
                ShowTheBatch(payload);
        }

        /// <summary>
        /// Restricts the popup to the payload's allowed grouping IDs and hands it to whatever
        /// listens for OpenPopupWindow.
        /// </summary>
        private void ShowTheBatch(EditBatchPayload payload)
        {
            IntegrationMainPopupViewModel vm = _Container.Resolve<IntegrationMainPopupViewModel>();
            vm.IntegrationType = IntegrationTypes.Batch;
            vm.GroupingIDs = payload.AllowedGroupingIDs;

            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }

        /// <summary>
        /// Opens the batch popup without setting grouping IDs or using the name argument.
        /// </summary>
        private void ShowBatch(string name)
        {
            IntegrationMainPopupViewModel vm = _Container.Resolve<IntegrationMainPopupViewModel>();
            vm.IntegrationType = IntegrationTypes.Batch;

            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }

        private void HandleHotKey(string s)
        {
            // Matching ignores case and surrounding spaces, so " link1" qualifies, while the
            // dictionary still receives the string unchanged.
            if (s != null && s.Trim().ToUpper().StartsWith("LINK"))
            {
                var integration = this._Container.Resolve<ISelectedIntegration>();
                // The wizard engine gets the hot key only when no integration is selected or the
                // selected one is a wizard.
                if (integration == null || integration.IsWizard)
                {
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    dict.Add("UniqueID", s);
                    dict.Add("EventID", "HotKeyPressed_20160301");

                    var wizard = this._Container.Resolve<IIntegrationWizardEngine>();
                    wizard.ProcessEvent("HotKeyPressed_20160301", dict);
                }
            }
        }

        private void RegisterPostLoadItems(int? i) 
        {
            // The int? argument is ignored; only the first event triggers registration.
            if (this._LoadedHotKeys == false)
            {
                var service = this._Container.Resolve<ILinkHotKeyService>();
                service.Register();

                this._LoadedHotKeys = true;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the handler first means an unsubscribe between the null check and the call
            // cannot make the invoke hit null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
