/*
 * Backs a popup that edits link settings: a global profile name, a user-level profile name with
 * its enabled flag, and whether batch profiles need a password. The constructor first fills the
 * list of integration names and then reads the stored values, so bound properties hold them as
 * soon as the view is built. Load and Save each pick a settings level and name from an optional
 * ISettingsContext, then read or write three settings objects resolved from the Unity container.
 * SaveCommand runs Save on a BackgroundWorker, between a status dialog open event and a cancel
 * event. The restart command writes a restart request at Global level and announces it through the
 * event aggregator.
 */
namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Client.Infrastructure.Settings;
    using PriraVik.Desktop.Integration.GUI.Events;
    using PriraVik.Desktop.Integration.GUI.Services;
    using PriraVik.Desktop.Integration.GUI.Views;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Input;

    /// <summary>
    /// 
    /// </summary>
    public class LinkSettingsPopupViewModel : PopupViewModelBase, ILinkSettingsPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private List<string> _IntegrationNames;
        private bool _RequirePasswordOnBatch;
        private bool _UserDefinedProfile;
        private string _UserLevelProfile;
        private string _GlobalLevelProfile;

        /// <summary>
        /// Inserted at index 0 of IntegrationNames after sorting, so this entry leads the list
        /// whatever the display names are.
        /// </summary>
        private string _NoIntegration = "[No Integration]";
        /// <summary>
        /// 
        /// </summary>
        /// <param name="view"></param>
        public LinkSettingsPopupViewModel(
            ILinkSettingsPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger,
            IUserSecurityPermissions securityRegistry
            )
            : base(view, container, "Link Settings", "Link User Interface", "LinkCustomSettingsScreen")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Both loads run in the constructor, so the container must already be able to resolve
            // the integration and settings types. Load has no try block, so an exception it throws
            // leaves the constructor.
            LoadIntegrations();
            Load();
        }

        /// <summary>
        /// Holds no resources or subscriptions of its own, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
        private void LoadIntegrations()
        {
            // Names come from two sources, each inside its own try block. A failure in one source
            // still keeps whatever was collected before it and everything from the other source.
            // If both fail, the list ends up holding only the placeholder.
            List<string> names = new List<string>();
            try
            {
                var integs = _Container.ResolveAll<IIntegration>();
                foreach (IIntegration integ in integs)
                {
                    // Each registered IIntegration contributes its display name unchanged.
                    names.Add(integ.IntegrationDisplayName);
                }
            }
            catch(Exception)
            {
                
            }
            try
            {
                // The wizard engine is resolved separately, so a failure here does not discard the
                // names already gathered from registered integrations.
                var integwizardengine = _Container.Resolve<IIntegrationWizardEngine>();
                if (integwizardengine != null)
                {
                    var integs = integwizardengine.GetWizardIntegrations();
                    if (integs != null)
                    {
                        foreach (var integ in integs)
                        {
                            // The "Wizard: " prefix makes wizard entries sort together after the
                            // sort below, and keeps them distinct from registered integrations
                            // that have the same name.
                            names.Add("Wizard: " + integ.Name);
                        }
                    }
                }
            }
            catch (Exception ed)
            {
                ed.Message.ToString();
            }

            // Sorting comes before the insert, so the placeholder sits at index 0 rather than at
            // its alphabetical place. For example, {"B", "Wizard: A", "A"} becomes {"[No
            // Integration]", "A", "B", "Wizard: A"}.
            names.Sort();
            names.Insert(0, _NoIntegration);
            // Assigning through the property rather than the field raises the IntegrationNames
            // change notification, so a bound list refreshes.
            this.IntegrationNames = names;

        }

        /// <summary>
        /// Each setter below stores the value and raises a change notification carrying the
        /// property's own name, which the view's bindings listen for.
        /// </summary>
        public List<string> IntegrationNames
        {
            get
            {
                return _IntegrationNames;
            }
            set
            {
                _IntegrationNames = value;
                OnPropertyChanged("IntegrationNames");
            }
        }

        public string GlobalLevelProfile
        {
            get
            {
                return _GlobalLevelProfile;
            }
            set
            {
                _GlobalLevelProfile = value;
                OnPropertyChanged("GlobalLevelProfile");
            }
        }

        public string UserLevelProfile
        {
            get
            {
                return _UserLevelProfile;
            }
            set
            {
                _UserLevelProfile = value;
                OnPropertyChanged("UserLevelProfile");
            }
        }

        public bool UserDefinedProfile
        {
            get
            {
                return _UserDefinedProfile;
            }
            set
            {
                _UserDefinedProfile = value;
                OnPropertyChanged("UserDefinedProfile");
            }
        }

        public bool RequirePasswordOnBatch
        {
            get
            {
                return _RequirePasswordOnBatch;
            }
            set
            {
                _RequirePasswordOnBatch = value;
                OnPropertyChanged("RequirePasswordOnBatch");
            }
        }

        private RelayCommand _RequestAllClientsToRestartCommand;
        public ICommand RequestAllClientsToRestartCommand
        {
            get
            {
                if (_RequestAllClientsToRestartCommand == null)
                {
                    // Created on the first get and reused afterwards. Its can-execute lambda
                    // returns true, so the command is always enabled.
                    _RequestAllClientsToRestartCommand = new RelayCommand(
                        param =>
                        {
                            // The request is written at Global level with an empty name, not at
                            // the context-derived level and name that Save uses.
                            var impl = PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.Global;
                            string name = "";
                            
                            // Only a non-null result is filled in and saved.
                            var rrs = _Container.Resolve<LinkResetRequestSettings>();
                            if (rrs != null)
                            {
                                // The sending machine's name appears only inside this message
                                // text.
                                string msg = "Integration settings have been saved on client `" + Environment.MachineName + "` would you like to restart to reload all integrations?";

                                // The request time is the current UTC time plus 20 seconds. For
                                // example, a click at time T stores T + 20 s.
                                rrs.RestartRequestDate = DateTime.UtcNow.AddSeconds(20);
                                rrs.RestartMessage = msg;
                                // MachineName is set to a fixed literal, not to
                                // Environment.MachineName.
                                rrs.MachineName = "Setz123Saved";

                                rrs.Save(impl, name);
                            }
                            // This message is published after the if block, so it appears whether
                            // or not a request was saved.
                            Message msg2 = new Message
                            {
                                Title = "Restart Requested",
                                MessageContents = "A restart has been requested.  Clients will receive restart notifications within the next several minutes."
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg2);
                        }, param =>
                        {
                            return true;
                        });
                }
                return _RequestAllClientsToRestartCommand;
            }
        }

        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        param =>
                        {
                            // A fresh GUID string links the open event to the later cancel event,
                            // so the cancel closes the status dialog that this save opened.
                            string processID = System.Guid.NewGuid().ToString();
                            try
                            {
                                var bw = new BackgroundWorker();
                                bw.WorkerReportsProgress = true;
                                bw.WorkerSupportsCancellation = true;
                                OpenStatusEvent evnt = new OpenStatusEvent
                                {
                                    AllowCancel = false,
                                    JobGUID = processID,
                                    Message = "Saving",
                                    Title = "Saving Settings"
                                };

                                // The status dialog opens before the worker starts. Both exit
                                // paths below, completion and a synchronous exception, publish
                                // StatusDialogCanceled with the same JobGUID.
                                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(evnt);

                            bw.DoWork +=
                                 new DoWorkEventHandler(
                                     (s, args) =>
                                     {
                                            // Save runs on a worker thread. An exception it throws
                                            // arrives in args.Error of the completion handler, not
                                            // in the catch below.
                                            Save();
                                     });
                                // BackgroundWorker raises RunWorkerCompleted on the
                                // synchronization context that started it. The status dialog is
                                // closed, then the popup closes if Save succeeded, or an error is shown.
                                bw.RunWorkerCompleted +=
                                    new RunWorkerCompletedEventHandler(
                                        (s, args) =>
                                        {
                                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                                            if (args.Error != null)
                                            {
                                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message { Title = "Error", MessageContents = args.Error.Message });
                                                return;
                                            }
                                            this.WindowState = PopupWindowState.Closed;
                                        });
                                // RunWorkerAsync returns at once, so this handler finishes before
                                // Save does. The catch below only sees errors raised while setting
                                // up or starting the worker.
                                bw.RunWorkerAsync();
                            }
                            catch (Exception ex)
                            {
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });

                                Message msg = new Message
                                {
                                    Title = "Error",
                                    MessageContents = ex.Message
                                };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            }

                        }, param =>
                        {
                            return true;
                        });
                }
                    return _SaveCommand;
            }
        }
        /// <summary>
        /// Writes three stores in this order: the global profile name (Global), the batch password
        /// flag (at the context level and name), and the user profile name and its enabled flag (User,
        /// keyed by name).
        /// </summary>
        private void Save()
        {
            string name = "";
            var impl = PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.Machine;

            // With no settings context, level and name default to Machine and this machine's name.
            // With a context, its level is used, and the name comes from its machine or user name.
            // For any other level the name stays empty.
            var sctx = _Container.Resolve<ISettingsContext>();
            if (sctx == null)
            {
                name = System.Environment.MachineName;
            }
            else // not normal, but possible
            {
                impl = sctx.ImplementationLevel;
                if (sctx.ImplementationLevel == PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.Machine)
                {
                    name = sctx.MachineName;
                }
                else if (sctx.ImplementationLevel == PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.User)
                {
                    name = sctx.UserName;
                }
            }

            // Trim throws if the property is null. Because this runs on the worker, that failure
            // is shown as the error message.
            string GlobalConfiguedName = GlobalLevelProfile.Trim();
            var baseSet2 = _Container.Resolve<PriraVik.Client.Infrastructure.Settings.IntegrationSettings>();
            // First throws if no entry has this key, so the settings object must already contain
            // it. The value goes into the in-memory entry, and Save then persists it.
            baseSet2.Values.First(k => k.Key == "E87384DB-CEC7-485F-A774-221C94876FC9").Value = GlobalConfiguedName;
            // The global profile is saved at Global level with an empty name, whatever level the
            // context gives.
            baseSet2.Save(SettingsImplementationLevel.Global, "");

            var batchprofile = _Container.Resolve<BatchProfileSettings>();
            if (batchprofile != null)
            {
                batchprofile.PasswordProtectBatchProfile = this.RequirePasswordOnBatch;
                // Only the batch flag uses the context-derived level together with the name.
                batchprofile.Save(impl, name);
            }

            var baseSet = _Container.Resolve<MachineLevelIntegrationSettings>();
            // The trimmed name is written first and then overwritten with an empty string when the
            // profile is disabled. For example, " Sales " with UserDefinedProfile false stores ""
            // as the name and "False" as the enabled flag.
            baseSet.Values.First(k => k.Key == "usrLvlLinkPrfl_Name").Value = UserLevelProfile.Trim();

            if (this.UserDefinedProfile== false)
            {   // clear this value before saving if its disabled
                baseSet.Values.First(k => k.Key == "usrLvlLinkPrfl_Name").Value = "";
            }

            // bool.ToString stores "True" or "False"; Load reads this entry back through
            // ValueBool.
            baseSet.Values.First(k => k.Key == "UsrLvlLinkPrfl_Enabled").Value = UserDefinedProfile.ToString();
            // Saved at User level with the derived name, even when that name is a machine name or
            // empty.
            baseSet.Save(SettingsImplementationLevel.User, name);
        }

        private void Load()
        {
            // Picks level and name the same way Save does, so values are read from where Save
            // writes them. Both branches replace the Global starting value.
            SettingsImplementationLevel impl = SettingsImplementationLevel.Global;
            string name = "";
            var sctx = _Container.Resolve<ISettingsContext>();
            if (sctx == null)
            {
                impl = SettingsImplementationLevel.Machine;
                name = System.Environment.MachineName;
            }
            else // not normal, but possible
            {
                impl = sctx.ImplementationLevel;
                if (sctx.ImplementationLevel == PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.Machine)
                {
                    name = sctx.MachineName;
                }
                else if (sctx.ImplementationLevel == PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.User)
                {
                    name = sctx.UserName;
                }
            }

            var baseSet2 = _Container.Resolve<PriraVik.Client.Infrastructure.Settings.IntegrationSettings>();
            baseSet2.Load(SettingsImplementationLevel.Global, "");
            // First throws if the key is absent after loading, and that exception leaves the
            // constructor.
            GlobalLevelProfile = baseSet2.Values.First(k => k.Key == "E87384DB-CEC7-485F-A774-221C94876FC9").Value;

            var baseSet = _Container.Resolve<MachineLevelIntegrationSettings>();
            baseSet.Load(SettingsImplementationLevel.User, name);
            UserLevelProfile = baseSet.Values.First(k => k.Key == "usrLvlLinkPrfl_Name").Value;
            UserDefinedProfile = baseSet.Values.First(k => k.Key == "UsrLvlLinkPrfl_Enabled").ValueBool;

            // When the container returns null, RequirePasswordOnBatch keeps its default of false.
            var batchprofile = _Container.Resolve<BatchProfileSettings>();
            if (batchprofile != null)
            {
                batchprofile.Load(impl, name);
                this.RequirePasswordOnBatch = batchprofile.PasswordProtectBatchProfile;
            }
        }

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        param =>
                        {
                            // Closes the popup without calling Save.
                            WindowState = PopupWindowState.Closed;
                        }, param =>
                        {
                            return true;
                        });
                }
                return _CancelCommand;
            }
        }

    }

}
