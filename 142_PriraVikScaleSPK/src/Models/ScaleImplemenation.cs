/*
 * Connects an SPK dimensionalizer to the scale host through IScale and hands the actual port work
 * to an IReadSPKScale reader, which it resolves from the Unity container on every call. Serial
 * settings are stored per computer through MyScaleSettings. They are exposed as a ScaleSettings
 * object that the settings popup binds to. StartScale, or the first Read, loads those settings and
 * restarts the reader. After that, Read copies the reader's latest ScaleResults and turns any
 * exception into an error result rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Scale.BusinessObjects.Services;
using IScale = PriraVik.Scale.BusinessObjects.Services.IScale;
using PriraVik.Scale.SPK.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Scale.SPK.ViewModels;


namespace PriraVik.Scale.SPK.Models
{
    /// <summary>
    /// The only state kept here is _privateSettings, which also marks whether settings have already
    /// been pushed to the reader.
    /// </summary>
    public class ScaleImplemenation : IScale
    {

        //General Constructor for the Scale.
        public ScaleImplemenation(IEventAggregator eventaggregator, IUnityContainer container,
            Client.Infrastructure.Adapters.Logging.ILogger logger,
            IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }


        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        //Scale Members
        private ScaleSettings _privateSettings = null;


        #region IScale Members

        /// <summary>
        /// Clearing the cached settings makes the next Read load them again and restart the reader.
        /// </summary>
        public void Dispose()
        {
            //houseKeeping
            _privateSettings = null;

        }

        /// <summary>
        /// Gets scale name.
        /// </summary>
        public string ScaleName
        {
            get { return "SPK Dimensionalizer"; }
        }

        /// <summary>
        /// Gets scale description.
        /// </summary>
        public string Description
        {
            get { return "SPK Dimensionalizer"; }
        }

        /// <summary>
        /// Gets scale Guid.
        /// </summary>
        public string UniqueID
        {
            // Fixed identifier for this scale type, whereas VersionNumber follows the assembly
            // build.
            get { return "9D844E2D48C44AF298461B3E71E25560"; }
        }

        /// <summary>
        /// Gets scale version number.
        /// </summary>
        public string VersionNumber
        {
            // Reports the version of the assembly that contains this class.
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        /// <summary>
        /// Gets type of control to use to update settings. 
        /// </summary>
        public Type ControlForEditing
        {
            get { return typeof(SettingsPopupViewModel); }
        }

        /// <summary>
        /// Returns true or false, indicating type of control to use to edit scale properties are required or not.
        /// </summary>
        public bool ControlForEditingRequired
        {
            get
            {
                // ControlForEditing returns a fixed type, so this always yields true.
                if (ControlForEditing == null)
                    return false;
                return true;
            }
        }

        public ScaleResults Read()
        {
            try
            {
                //Get the SPK Result and return
                if (_privateSettings == null) LoadSettings();

                // Start, Stop, Read and LoadSettings each resolve the reader separately, so they
                // act on one reading stream only if the container returns a shared instance.
                var spk = _Container.Resolve<IReadSPKScale>();
                // Each read answers with a reading of its own: the stored one stays as the port
                // parsed it while the reader (MasterScale) adds the scale's name to the copy.
                ScaleResults r = spk.SPKScaleResult;
                // A null reading, or a null AdditionalData that the Dictionary copy constructor
                // rejects, throws here and is reported through the catch below.
                return new ScaleResults { ReadTime = r.ReadTime, WeightRead = r.WeightRead, Weight = r.Weight, Units = r.Units, Error = r.Error, Message = r.Message,
                    DimensionsRead = r.DimensionsRead, Dimensions = r.Dimensions, WeightScaleName = r.WeightScaleName, DimScaleName = r.DimScaleName, AdditionalData = new Dictionary<string, object>(r.AdditionalData) };

            }
            catch (Exception ex)
            {
                // GetBaseException returns the innermost exception, so a wrapped port failure
                // reports its own message.
                Exception except = ex.GetBaseException();

                // The error result reports zero weight in pounds, no dimensions, Error set and the
                // local time of the failure.
                ScaleResults resultError = new ScaleResults();
                resultError.Weight = 0;
                resultError.Units = WeightType.lb;
                resultError.DimensionsRead = false;
                resultError.Error = true;
                resultError.Message = except.Message;
                resultError.ReadTime = DateTime.Now;

                return resultError;
            }
        }

        /// <summary>
        /// Stops the scale.
        /// </summary>
        public void StopScale()
        {
            // Stops the reader without touching the cached settings, so a later Read will not
            // reload them.
            var win = _Container.Resolve<IReadSPKScale>();
            win.Stop();            
        }

        /// <summary>
        /// Loads the settings and starts the scale.
        /// </summary>
        public void StartScale()
        {
            LoadSettings();

            var win = _Container.Resolve<IReadSPKScale>();
            win.Start();
        }

        /// <summary>
        /// Caches the stored settings, has the reader reload them, then calls Stop followed by
        /// Start so the port reopens with the new values.
        /// </summary>
        private void LoadSettings()
        {
            // The Settings getter always builds a ScaleSettings, so this cast holds.
            _privateSettings = (ScaleSettings)Settings;

            var win = _Container.Resolve<IReadSPKScale>();
            win.ReloadSettings();
            win.Stop();
            win.Start();
        }

        /// <summary>
        /// Read scale settings.
        /// </summary>
        public object Settings
        {
            get
            {
                // Settings are stored per computer, keyed by the machine name: the level the
                // reader (ReadSPKScale) opens the port with.
                var im = SettingsImplementationLevel.Computer; 
                var pc = Environment.MachineName;
                
                // Each get resolves and loads the store again and returns a new ScaleSettings, so
                // edits to the returned object take effect only once it is assigned back to
                // Settings.
                var settings = _Container.Resolve<MyScaleSettings>();
                settings.Load(im, pc);

                ScaleSettings s = new ScaleSettings()
                {
                    BaudRate = settings.GetBaudRate(),
                    COMPort = settings.GetPort(),
                    DataBits = settings.GetDataBits(),
                    Parity = settings.GetParity(),
                    StopBits = settings.GetStopBits()
                };

                return s;
            }
            set
            {
                if (value == null)
                    throw (new Exception("Can not save unpopulated settings."));

                // The exact type comparison means a subclass of ScaleSettings is rejected too.
                if (value.GetType() != typeof(ScaleSettings))
                    throw (new Exception("Invalid settings type"));

                //CONVERT
                ScaleSettings o = (ScaleSettings)value;

                var im = SettingsImplementationLevel.Computer;
                var pc = Environment.MachineName;
                
                var settings = _Container.Resolve<MyScaleSettings>();
                // Loading the stored items first means only the five SPK items below change before
                // they are saved back at the same computer level.
                settings.Load(im, pc);

                //CHANGE THE OBJECT PROPERTY VALUE HERE
                settings.GetSettingItem("SPK_Key_Baud-KT20170216").Value = o.BaudRate;
                settings.GetSettingItem("SPK_Key_DataBits-KT20170216").Value = o.DataBits;
                // Parity and StopBits are enums and go through ValueEnum, while port, baud and
                // data bits are strings stored through Value.
                settings.GetSettingItem("SPK_Key_Parity-KT20170216").ValueEnum = o.Parity;
                settings.GetSettingItem("SPK_Key_Port-KT20170216").Value = o.COMPort;
                settings.GetSettingItem("SPK_Key_StopBits-KT20170216").ValueEnum = o.StopBits;

                settings.Save(im, pc);
            }
        }

        #endregion

    }

    /// <summary>
    /// Bindable holder for serial parameters: baud rate and data bits are kept as text, and stop
    /// bits and parity as System.IO.Ports enums.
    /// </summary>
    [Serializable]
    public class ScaleSettings : BaseModel
    {
        private string _Port;
        /// <summary>
        /// Inside a setter, GetCurrentMethod is the accessor, for example set_COMPort, and
        /// Substring(4) strips set_ to give the property name COMPort for the change event.
        /// </summary>
        public string COMPort { get { return _Port; } set { _Port = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); } }

        private List<string> _FoundPorts;
        public List<string> FoundPorts 
        {
            get 
            { 
                // Each get rescans the serial ports through SerialPort.GetPortNames, so the list
                // shows the ports present at that moment.
                _FoundPorts = System.IO.Ports.SerialPort.GetPortNames().ToList();
                return _FoundPorts; 
            } 

            set 
                { 
                    _FoundPorts = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); 
                } 
        }

        private string _Baud;
        public string BaudRate { get { return _Baud; } set { _Baud = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); } }

        private StopBits _StopBits;
        public StopBits StopBits { get { return _StopBits; } set { _StopBits = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); } }

        private Parity _Parity;
        public Parity Parity { get { return _Parity; } set { _Parity = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); } }

        private string _DataBits;
        public string DataBits { get { return _DataBits; } set { _DataBits = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); } }

    }
}
