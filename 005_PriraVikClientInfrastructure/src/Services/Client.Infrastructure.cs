/*
 * Defines simple result holders for install, decompression and scale reads, plus three services
 * that turn event-aggregator round trips into blocking calls. Each service publishes a request
 * event that carries an ID and then sleep-polls a _wait flag. A subscribed handler watches for a
 * reply event with the same ID, copies its result into the status field and clears the flag, which
 * lets Show return. The CIC password service first returns true without prompting when auto-login
 * is enabled in machine settings or when a valid token is cached in the global data store.
 */
#region  Namespaces 
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.ComponentModel;
using System.Security.Principal;
using System.Windows;
using System.Threading;
using System.Diagnostics;
using System.Printing;
using System.Reflection;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Unity;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Logging;
using System.Collections.Concurrent;
using PriraVik.Encryption;
using System.Windows.Threading;
using System.Speech.AudioFormat;
using System.Speech.Synthesis;
#endregion 

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Holds the outcome of an install step; a new instance reports no error and an empty, non-null
    /// message.
    /// </summary>
    public class InstallStatus
    {
        private string _Message;
        /// <summary>
        /// True if Error
        /// </summary>
        private bool _Error;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }
        public bool Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        public InstallStatus()
        {
            Error = false;
            this.Message = "";
        }

    }
    /// <summary>
    /// Holds the outcome of a decompression, including the resulting path; all strings start empty
    /// rather than null and Error starts false.
    /// </summary>
    public class DecompressStatus
    {
        private string _Path;
        private string _Message;
        private bool _Error;
        public string Path
        {
            get { return _Path; }
            set { _Path = value; }
        }
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        public bool Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        public DecompressStatus()
        {
            Path = "";
            this.Message = "";
            Error = false;
        }

    }
    /// <summary>
    /// Blocks the caller until a CIC login reply arrives, unless auto-login or a cached valid token
    /// makes the prompt unnecessary.
    /// </summary>
    public class CICPasswordBoxService : INotifyPropertyChanged, ICICPasswordBoxService
    {
        private IEventAggregator _Eventaggregator;
        private IUnityContainer _Container;
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;

        private bool _Status;
        public bool Status
        {
            get { return _Status; }
            set
            {
                _Status = value;
                OnPropertyChanged("Status");
            }
        }
        /// <summary>
        /// Set from machine-level settings in the constructor; stays false if loading them throws.
        /// </summary>
        private bool _autoLogin = false;

        public CICPasswordBoxService(IEventAggregator eventaggregator, IUnityContainer container,
            PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, PriraVik.Client.Infrastructure.Settings.CICAutoLoginEnabledSettings cicSettings)
        {
            _Eventaggregator = eventaggregator;
            _Container = container;
            _Status = false;
            _Logger = logger;
            // Generated once per instance, so every request from this instance carries the same ID
            // and only replies bearing it are accepted.
            this._GUID = System.Guid.NewGuid().ToString();
            var machinename = Environment.MachineName;
            // Either a password-valid reply or a login-processed reply can complete a pending
            // Show. With false, Prism holds only a weak reference to the handler, so the
            // subscription lasts only while this object is otherwise referenced.
            _Eventaggregator.GetEvent<PasswordValidInvalidEvent>().Subscribe(passwordBack, false);
            _Eventaggregator.GetEvent<CICLoginProcessedEvent>().Subscribe(CICLoginHappend, false);

            string Serr = "";
            // A settings load failure is caught and only its message kept, so construction
            // succeeds with auto-login off.
            try
            {
                cicSettings.Load(Settings.SettingsImplementationLevel.Machine, machinename);
                _autoLogin = cicSettings.Enabled;
            }
            catch (Exception ex)
            {
                Serr = ex.Message;
            }

        }
        /// <summary>
        /// Returns true at once for auto-login or a valid cached token; otherwise publishes a login
        /// request and waits for the matching reply.
        /// </summary>
        public bool Show()
        {
            if (_autoLogin)
                return true;
            try
            {
                IGlobalDataStore globalcache = _Container.Resolve<IGlobalDataStore>();
                // A cached item that is not a CICFXIToken, or whose token is no longer valid, is
                // removed so later calls skip it, and control falls through to the interactive
                // login.
                if (globalcache.ItemExists("FXILoginTime"))
                {
                    object o = globalcache.GetItem("FXILoginTime");
                    if (o != null && o is CICFXIToken)
                    {
                        CICFXIToken g = (CICFXIToken)o;
                        if (g.IsValid)
                            return true;
                        else
                            globalcache.RemoveItem("FXILoginTime");

                    }
                    else
                    {
                        globalcache.RemoveItem("FXILoginTime");
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (_Logger.LoggingEnabled())
                {
                    PriraVik.Client.Infrastructure.Adapters.Logging.Priority priority = Infrastructure.Adapters.Logging.Priority.High;
                    PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType tracetype = Infrastructure.Adapters.Logging.TraceEventType.Error;
                    _Logger.Log("CIC Login Error: " + ex.Message, "Shell", priority, 0, tracetype);
                }

            }

            // The flag is set before publishing because a handler that runs synchronously inside
            // Publish clears it; setting it afterwards would overwrite that reply and the loop
            // would not end.
            _wait = true;
            CICLoginRequestPayload p = new CICLoginRequestPayload();
            p.GUID = this._GUID;
            _Eventaggregator.GetEvent<CICLoginRequestedEvent>().Publish(p);
            // Polls every 100 ms with no timeout, so the calling thread stays blocked until a
            // reply with this instance's ID arrives.
            while (_wait)
            {
                Thread.Sleep(100);
            }
            return Status;
        }

        /// <summary>
        /// Replies for other IDs are ignored; a match stores the validity and releases the waiting
        /// Show.
        /// </summary>
        private void passwordBack(PasswordValidPayload p)
        {
            if (p.GUID == this._GUID)
            {
                _Status = p.IsValid;
                _wait = false;
            }
        }

        private void CICLoginHappend(CICLoginPayload payload)
        {
            if (payload.LoginGUID == this._GUID)
            {
                // Writes the field rather than the property, so no PropertyChanged is raised for
                // this result.
                _Status = payload.ValidLogin;
                _wait = false;
            }

        }
        #region notify  
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion 
        private string _GUID;
        private bool _wait;
    }

    /// <summary>
    /// Blocks the caller until the UI answers a published dialog, returning the button choice
    /// carried in the reply.
    /// </summary>
    public class DialogBoxService : INotifyPropertyChanged, IDialogBoxService
    {
        private IEventAggregator _Eventaggregator;
        private IUnityContainer _Container;
        private DialogBoxStatus _Status;
        public DialogBoxStatus Status
        {
            get { return _Status; }
            set
            {
                _Status = value;
                OnPropertyChanged("Status");
            }
        }
        private string _GUID;
        private bool _wait;
        public DialogBoxService(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _Eventaggregator = eventaggregator;
            _Container = container;
            // Starts at a sentinel value that only marks that no answer has been received yet.
            _Status = DialogBoxStatus.NotSetDoNotSetFromAFormThisIsUsedForEventing;
            _Eventaggregator.GetEvent<DialogBoxEvent>().Subscribe(DialogSelectionMade, false);

        }
        public DialogBoxStatus Show(DialogBox boxValues)
        {
            // The ID comes from the caller's MessageBoxID, so the reply must carry that same
            // MessageBoxID for the wait to end.
            this._GUID = boxValues.MessageBoxID;
            _wait = true;
            _Eventaggregator.GetEvent<ShowDialogBox>().Publish(boxValues);
            // Polls every 50 ms without a timeout until DialogSelectionMade sees the matching
            // reply.
            while (_wait)
            {
                Thread.Sleep(50);
            }
            return Status;
        }
        /// <summary>
        /// Stores the chosen status in the field directly, which does not raise PropertyChanged,
        /// then releases Show.
        /// </summary>
        private void DialogSelectionMade(DialogBoxPayload payload)
        {
            if (payload.MessageBoxID == this._GUID)
            {
                _Status = payload.Status;
                _wait = false;
            }

        }

        #region notify  
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion 

    }

    /// <summary>
    /// Carries one scale reading: weight, units, dimensions, error state and any extra named
    /// values.
    /// </summary>
    public class ScaleResults
    {
        public string WeightScaleName { get; set; }
        public string DimScaleName { get; set; }
        private DateTime _ReadTime;
        public DateTime ReadTime
        {
            get { return _ReadTime; }
            set { _ReadTime = value; }
        }
        public ScaleResults()
        {
            // A new result reports WeightRead as true with a null Weight and Units NotSet.
            // DimensionsRead is false, while Dimensions and AdditionalData are still non-null
            // empty objects.
            _WeightRead = true;
            _Weight = default(Nullable<decimal>);
            _Message = "";
            _Error = false;
            _Units = WeightType.NotSet;
            _DimensionsRead = false;
            _Dimensions = new Dimensions();
            AdditionalData = new Dictionary<string, object>();
            WeightScaleName = "";
            DimScaleName = "";
        }
        private Dictionary<string, object> _AdditionalData;
        public Dictionary<string, object> AdditionalData
        {
            get { return _AdditionalData; }
            set { _AdditionalData = value; }
        }
        private bool _WeightRead;
        public bool WeightRead
        {
            get { return _WeightRead; }
            set { _WeightRead = value; }
        }
        private Nullable<decimal> _Weight;
        public Nullable<decimal> Weight
        {
            get { return _Weight; }
            set { _Weight = value; }
        }
        private WeightType _Units;
        public WeightType Units
        {
            get { return _Units; }
            set { _Units = value; }
        }
        private bool _Error;
        public bool Error
        {
            get { return _Error; }
            set { _Error = value; }
        }
        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        private bool _DimensionsRead;
        public bool DimensionsRead
        {
            get { return _DimensionsRead; }
            set { _DimensionsRead = value; }
        }
        private Dimensions _Dimensions;
        public Dimensions Dimensions
        {
            get { return _Dimensions; }
            set { _Dimensions = value; }
        }

    }
    /// <summary>
    /// Shows a password prompt through an event and blocks until a PasswordValidInvalidEvent reply
    /// with the prompt's ID reports whether the entry was valid.
    /// </summary>
    public class PasswordDialogBoxService : INotifyPropertyChanged, IPasswordDialogBoxService
    {
        private IEventAggregator _Eventaggregator;
        private IUnityContainer _Container;
        private bool _Status;
        public bool Status
        {
            get { return _Status; }
            set
            {
                _Status = value;
                OnPropertyChanged("Status");
            }
        }
        private string _GUID;
        private bool _wait;
        public PasswordDialogBoxService(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _Eventaggregator = eventaggregator;
            _Container = container;
            // Listens to the same reply event as the CIC service; each instance filters replies by
            // its own current ID.
            _Eventaggregator.GetEvent<PasswordValidInvalidEvent>().Subscribe(HandleSelectionMade, false);


        }
        private void HandleSelectionMade(PasswordValidPayload payload)
        {
            if (payload.GUID == this._GUID)
            {
                _Status = payload.IsValid;
                _wait = false;
            }
        }
        /// <summary>
        /// Copies message, title, ID and the expected password into the display payload, publishes
        /// it and waits for the validity reply.
        /// </summary>
        public bool Show(PasswordDialogBox boxValues)
        {
            this._GUID = boxValues.MessageBoxID;
            // Set before Publish so that a reply delivered synchronously during publishing is not
            // overwritten.
            _wait = true;
            DisplayPasswordPayload payload = new DisplayPasswordPayload();
            payload.DisplayText = boxValues.Message;
            payload.DisplayTitle = boxValues.Title;
            payload.GUID = boxValues.MessageBoxID;
            payload.Password = boxValues.Password;
            _Eventaggregator.GetEvent<DisplayPasswordEvent>().Publish(payload);
            while (_wait)
            {
                Thread.Sleep(100);
            }
            // Returns the field set by HandleSelectionMade; because that handler bypasses the
            // property setter, no PropertyChanged is raised.
            return _Status;
        }

        #region notify  
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion 
    }


}
