/*
 * Backs the scale settings popup. It lists every provider the container resolves, shows the
 * machine-level master settings, lets the user pick weight and dimension providers and edit each
 * one's sub-control, and writes everything back. The constructor loads the provider list before
 * the stored settings, because matching stored type names needs the list. Choosing a provider runs
 * its sub-control's LoadSettings on a background worker behind a status dialog, then shows the
 * control. The save command writes the master settings before the sub-controls and then publishes
 * ScaleSettingsSavedEvent, which MasterScale reloads on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Scale.BusinessObjects.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.Scale.Models;
using PriraVik.Desktop.Scale.Services;
using PriraVik.Desktop.Scale.Views;
using IScale = PriraVik.Scale.BusinessObjects.Services.IScale;

namespace PriraVik.Desktop.Scale.ViewModels
{
    public class ScaleSettingsPopupViewModel : PopupViewModelBase, IScaleSettingsPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private MasterScaleSettings _MasterScaleSettings;
        /// <summary>
        /// Held in the same units as IScaleGeneralSettings.ScalePollTimeInSeconds (seconds); 2 is
        /// also the value ClearCommand restores.
        /// </summary>
        private int? _Polling = 2;

        /// <summary>
        /// Every setter here names its property by cutting the four-character accessor prefix from
        /// the current method name. For example, set_Polling becomes Polling, so the raised name
        /// follows the property's own name.
        /// </summary>
        public int? Polling
        {
            get { return _Polling; }
            set
            {
                _Polling = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        private bool _ScaleEnabled;
        private bool _DimScaleSettingsVisible;
        private bool _ScaleSettingsVisible;
        private IScaleSettingsSubControl _DimSettingsControl;
        private IScaleSettingsSubControl _SettingsControl;
        private bool _DisplayScale;
        private List<IScale> _ScaleTypes;
        private IScale _SelectedDimScale;
        private IScale _SelectedScale;

        public bool DimScaleSettingsVisible
        {
            get { return _DimScaleSettingsVisible; }
            set
            {
                _DimScaleSettingsVisible = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public bool ScaleSettingsVisible
        {
            get { return _ScaleSettingsVisible; }
            set
            {
                _ScaleSettingsVisible = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public IScaleSettingsSubControl DimSettingsControl
        {
            get { return _DimSettingsControl; }
            set
            {
                _DimSettingsControl = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        public IScaleSettingsSubControl SettingsControl
        {
            get { return _SettingsControl; }
            set
            {
                _SettingsControl = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// The setter also writes the value through to WriteDisplayFile.DisplayScale. The
        /// constructor sets the field directly instead, so loading neither writes back nor raises
        /// PropertyChanged.
        /// </summary>
        public bool DisplayScale
        {
            get { return _DisplayScale; }
            set
            {
                _DisplayScale = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                WriteDisplayFile.DisplayScale = value;
            }
        }

        public List<IScale> ScaleTypes
        {
            get { return _ScaleTypes; }
            set
            {
                _ScaleTypes = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Assigning a provider, from the view or from LoadSettings, immediately starts loading
        /// that provider's settings control.
        /// </summary>
        public IScale SelectedDimScale
        {
            get { return _SelectedDimScale; }
            set
            {
                _SelectedDimScale = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                SetDimScaleSettings();
            }
        }

        public IScale SelectedScale
        {
            get { return _SelectedScale; }
            set
            {
                _SelectedScale = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                SetScaleSettings();
            }
        }

        public bool ScaleEnabled
        {
            get { return _ScaleEnabled; }
            set
            {
                _ScaleEnabled = value;
                var name = MethodBase.GetCurrentMethod().Name.Substring(4);
                OnPropertyChanged(name);
            }
        }

        /// <summary>
        /// The popup starts in EnabledHidden, the same state that Cancel and a successful Save
        /// return to. LoadScaleTypes must run before LoadSettings: with a null list, both provider
        /// selections are skipped. ScaleEnabled starts false and is then replaced by the stored
        /// Enabled value.
        /// </summary>
        public ScaleSettingsPopupViewModel(IScaleSettingsPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry) :
                base(view, container, "Scale Settings", "Scale Provider", "MasterScaleSettings", PopupWindowState.EnabledHidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _ScaleEnabled = false;
            LoadScaleTypes();
            _MasterScaleSettings = _Container.Resolve<MasterScaleSettings>();
            MasterScale ms = _Container.Resolve<MasterScale>();
            LoadSettings();
            _DisplayScale = WriteDisplayFile.DisplayScale;
        }

        /// <summary>
        /// A null provider, or one needing no editing control, hides the control. When the resolved
        /// control is both a sub-control and a popup view model, its settings load off the UI
        /// thread and it becomes visible only when that finishes. If the resolved object fails that
        /// check, the visibility and control already set stay as they were.
        /// </summary>
        private void SetScaleSettings()
        {
            if (SelectedScale == null)
            {
                ScaleSettingsVisible = false;
                SettingsControl = null;
                return;
            }

            if (SelectedScale.ControlForEditingRequired)
            {
                object obj = _Container.Resolve(SelectedScale.ControlForEditing);
                if (obj != null &&
                    obj is IScaleSettingsSubControl &&
                    obj is PopupViewModelBase)
                {
                    BackgroundWorker bgw = new BackgroundWorker
                    {
                        WorkerReportsProgress = true,
                        WorkerSupportsCancellation = true
                    };
                    // The same GUID goes into the open event and the later cancel event, so the
                    // dialog that closes is the one opened here.
                    var processID = Guid.NewGuid().ToString();
                    var oevent = new OpenStatusEvent
                    {
                        AllowCancel = false,
                        JobGUID = processID,
                        Message = "Loading Settings",
                        Title = "Loading Scale Settings"
                    };
                    _EventAggregator.GetEvent<StatusDialogOpen>().Publish(oevent);
                    // LoadSettings runs on a worker thread. The completed handler sets bound
                    // properties and runs on the starting thread's synchronization context, such
                    // as the UI thread, when one exists.
                    bgw.DoWork += (s, args) =>
                    {
                        (obj as IScaleSettingsSubControl).LoadSettings();
                    };
                    bgw.RunWorkerCompleted += (s, args) =>
                    {
                        ScaleSettingsVisible = true;
                        SettingsControl = obj as IScaleSettingsSubControl;
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                    };
                    bgw.RunWorkerAsync();
                    return;
                }
            }
            else
            {
                ScaleSettingsVisible = false;
                SettingsControl = null;
            }
        }

        /// <summary>
        /// Follows the same steps as SetScaleSettings for the dimension slot, using its own
        /// visibility flag and control.
        /// </summary>
        private void SetDimScaleSettings()
        {
            if (SelectedDimScale == null)
            {
                DimScaleSettingsVisible = false;
                DimSettingsControl = null;
                return;
            }

            if (SelectedDimScale.ControlForEditingRequired)
            {
                object obj = _Container.Resolve(SelectedDimScale.ControlForEditing);
                if (obj != null &&
                    obj is IScaleSettingsSubControl &&
                    obj is PopupViewModelBase)
                {
                    BackgroundWorker bgw = new BackgroundWorker
                    {
                        WorkerReportsProgress = true,
                        WorkerSupportsCancellation = true
                    };
                    var processID = Guid.NewGuid().ToString();
                    var oevent = new OpenStatusEvent
                    {
                        AllowCancel = false,
                        JobGUID = processID,
                        Message = "Loading Settings",
                        Title = "Loading Scale Settings"
                    };
                    _EventAggregator.GetEvent<StatusDialogOpen>().Publish(oevent);
                    bgw.DoWork += (s, args) =>
                    {
                        (obj as IScaleSettingsSubControl).LoadSettings();
                    };
                    bgw.RunWorkerCompleted += (s, args) =>
                    {
                        DimScaleSettingsVisible = true;
                        DimSettingsControl = obj as IScaleSettingsSubControl;
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                    };
                    bgw.RunWorkerAsync();
                    return;
                }
            }
            else
            {
                DimScaleSettingsVisible = false;
                DimSettingsControl = null;
            }
        }

        /// <summary>
        /// Takes every instance ResolveAll returns for the provider interface and sorts them by
        /// ScaleName for the picker. Each entry is used for its name, type and editing-control
        /// information.
        /// </summary>
        public void LoadScaleTypes()
        {
            List<IScale> types = new List<IScale>();

            foreach (IScale scaleType in _Container.ResolveAll<IScale>())
            {
                types.Add(scaleType);
            }
            ScaleTypes = types.OrderBy(k => k.ScaleName).ToList();
        }

        /// <summary>
        /// Only sub-controls that implement IDisposable are disposed and cleared; any other control
        /// stays set.
        /// </summary>
        public void Dispose()
        {
            if (SettingsControl != null && SettingsControl is IDisposable)
            {
                (SettingsControl as IDisposable).Dispose();
                SettingsControl = null;
            }

            if(DimSettingsControl!= null && DimSettingsControl is IDisposable)
            {
                (DimSettingsControl as IDisposable).Dispose();
                DimSettingsControl = null;
            }
        }

        /// <summary>
        /// Reloads the machine-level settings and selects, for each slot, the first listed provider
        /// whose full type name equals the stored name. When nothing matches, the current selection
        /// is left alone; an empty stored name hides that slot's control. The poll time is read
        /// last, from IScaleGeneralSettings.
        /// </summary>
        private void LoadSettings()
        {
            var implLevel = SettingsImplementationLevel.Machine;
            var location = System.Environment.MachineName;
            _MasterScaleSettings.Load(implLevel, location);
            this.ScaleEnabled = _MasterScaleSettings.Enabled;

            if (!String.IsNullOrEmpty(_MasterScaleSettings.ScaleType) && _ScaleTypes != null)
            {
                // First cannot throw here because Count has already found a match.
                if (_ScaleTypes.Count(k => k.GetType().FullName == _MasterScaleSettings.ScaleType) > 0)
                {
                    SelectedScale = _ScaleTypes.First(k => k.GetType().FullName == _MasterScaleSettings.ScaleType);
                }
            }
            else
            {
                SettingsControl = null;
                ScaleSettingsVisible = false;
            }

            if (!String.IsNullOrEmpty(_MasterScaleSettings.DimScaleType) && _ScaleTypes != null)
            {
                if (_ScaleTypes.Count(k => k.GetType().FullName == _MasterScaleSettings.DimScaleType) > 0)
                {
                    SelectedDimScale =  _ScaleTypes.First(k => k.GetType().FullName == _MasterScaleSettings.DimScaleType);
                }
            }
            else
            {
                DimSettingsControl = null;
                DimScaleSettingsVisible = false;
            }

            var general = _Container.Resolve<IScaleGeneralSettings>();
            this.Polling = general.ScalePollTimeInSeconds;
        }

        /// <summary>
        /// Writes the enabled flag and the two provider type names for this machine. Any exception
        /// is passed on to the calling command, which reports it.
        /// </summary>
        private void SaveParentSettings()
        {
            try
            {
                var implLevel = SettingsImplementationLevel.Machine;
                var location = System.Environment.MachineName;
                // Reloading first means the object being saved starts from the stored values
                // before the three fields are overwritten.
                _MasterScaleSettings.Load(implLevel, location);
                _MasterScaleSettings.Enabled = this.ScaleEnabled;

                // Without a weight provider the type is cleared and Enabled forced off, but a
                // chosen dimension provider below sets Enabled back to ScaleEnabled. Example:
                // weight ScaleNotSelected, dimension chosen and ScaleEnabled true give an empty
                // ScaleType with Enabled true.
                if (_SelectedScale == null || _SelectedScale.GetType() == typeof(ScaleNotSelected))
                {
                    _MasterScaleSettings.ScaleType = "";
                    _MasterScaleSettings.Enabled = false;
                }
                else
                {
                    // Stored as the full type name, which is the form LoadSettings matches and
                    // MasterScale resolves.
                    _MasterScaleSettings.ScaleType = this.SelectedScale.GetType().FullName;
                }

                if (_SelectedDimScale == null || _SelectedDimScale.GetType() == typeof(ScaleNotSelected))
                {
                    _MasterScaleSettings.DimScaleType = "";
                }
                else
                {

                    _MasterScaleSettings.DimScaleType = this.SelectedDimScale.GetType().FullName;
                    _MasterScaleSettings.Enabled = this.ScaleEnabled;
                }

                _MasterScaleSettings.Save(implLevel, location);
            }
            catch (Exception) { throw; }
        }

        private ICommand _TestCommand;

        /// <summary>
        /// Saves the master settings. Only when a weight settings control is shown and validates
        /// does it save that control and run MasterScale.Test, showing the report. Without a weight
        /// control nothing beyond the master save happens, and the dimension control is neither
        /// checked nor saved. A failed validation throws its ValidationErrors text, which is shown
        /// under "Save Error".
        /// </summary>
        public ICommand TestCommand
        {
            get
            {
                if (_TestCommand == null)
                {
                    _TestCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            SaveParentSettings();
                            if (SettingsControl != null)
                            {
                                if (SettingsControl.CanSave)
                                {
                                    SettingsControl.SaveSettings();
                                    // Test reloads settings itself, so the values saved just above
                                    // are the ones exercised.
                                    MasterScale ms = _Container.Resolve<MasterScale>();
                                    string results = ms.Test();


                                    Message msg = new Client.Infrastructure.Message
                                    {
                                        Title = "Results",
                                        MessageContents = results
                                    };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                }
                                else
                                {
                                    throw new Exception(SettingsControl.ValidationErrors);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            var message = new Message
                            {
                                Title = "Save Error",
                                MessageContents = e.Message
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        }
                    }, param => true);
                }
                return _TestCommand;
            }
        }

        private ICommand _CancelCommand;

        /// <summary>
        /// Hides the popup without saving anything; edited values remain in this view model.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        WindowState = PopupWindowState.EnabledHidden;
                    }, param => true);
                }
                return _CancelCommand;
            }
        }

        private ICommand _ClearCommand;

        /// <summary>
        /// Only the weight settings control is cleared; the dimension control, provider choices and
        /// ScaleEnabled are untouched.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        Polling = 2;
                        if(SettingsControl != null)
                            SettingsControl.Clear();
                    }, param => (true)
                    );
                }
                return _ClearCommand;
            }
        }

        private ICommand _SaveCommand;

        /// <summary>
        /// Saves in order: master settings, poll time, weight control, then dimension control. The
        /// popup closes only when at least one sub-control saved, so with neither shown the
        /// settings are written but the popup stays open. A weight-control validation failure
        /// throws before the dimension control is reached.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        // Master settings and poll time are written before any sub-control
                        // validation, so they stay saved when validation throws. The
                        // settings-saved event after the catch is published on success and failure
                        // alike.
                        try
                        {
                            SaveParentSettings();
                            var gSettings = _Container.Resolve<IScaleGeneralSettings>();
                            // Clamps Polling to 12 seconds, both in the stored value and in the UI.
                            // A null Polling leaves the stored value unchanged.
                            if (Polling.HasValue)
                            {
                                if (Polling.Value > 12)
                                {
                                    Polling = 12;
                                    gSettings.ScalePollTimeInSeconds = 12;
                                }
                                else
                                {
                                    gSettings.ScalePollTimeInSeconds = Polling.Value;
                                }
                            }
                            var valid = false;
                            if (SettingsControl != null)
                            {
                                if (SettingsControl.CanSave)
                                {
                                    SettingsControl.SaveSettings();
                                    valid = true;
                                }
                                else
                                {
                                    valid = false;
                                    throw new Exception(SettingsControl.ValidationErrors);
                                }
                            }
                            if (DimSettingsControl != null)
                            {
                                if (DimSettingsControl.CanSave)
                                {
                                    DimSettingsControl.SaveSettings();
                                    valid = true;
                                }
                                else
                                {
                                    valid = false;
                                    throw new Exception(DimSettingsControl.ValidationErrors);
                                }
                            }
                            if (valid)
                            {
                                WindowState = PopupWindowState.EnabledHidden;
                            }
                        }
                        catch (Exception e)
                        {
                            var message = new Message
                            {
                                Title = "Save Error",
                                MessageContents = e.Message
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);

                        }

                        // Publish a master settings saved to force an update
                        _EventAggregator.GetEvent<Events.ScaleSettingsSavedEvent>().Publish("Master Scale Saved");

                    }, param => true
                    );
                }
                return _SaveCommand;
            }
        }
    }
}
