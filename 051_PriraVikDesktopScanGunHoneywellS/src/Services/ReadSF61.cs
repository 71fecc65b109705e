/*
 * Owns the serial listener for the SF61 scan gun. It loads facility settings for this machine,
 * opens the configured COM port when the gun is enabled, and republishes each chunk of received
 * text as a ScanGunDataArrivedEvent. Start and Stop reopen or close the same listener. A
 * SettingsSaved event tears the listener down and builds a new one from reloaded settings. A
 * failure to open the port is reported through a notification event instead of being thrown.
 */
using System;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.ScanGun.Honeywell.SF61.Models;

namespace PriraVik.Desktop.ScanGun.Honeywell.SF61.Services
{
    public class ReadSF61 :  IReadSF61
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        /// <summary>
        /// Stays null while the gun is disabled, so Start, Stop and the finalizer do nothing then.
        /// </summary>
        COMPortListener _comListener = null;
        string _scanData;
        
        public string ScanData
        {
            get
            {
                return _scanData;
            }
            set
            {
                _scanData = value;
            }
        }

        ScanGunSettings _ScanGunSettings;
        /// <summary>
        /// Set when Init loads settings; ReloadSettings compares against it to skip a save that
        /// arrives within one second.
        /// </summary>
        DateTime? _lastLoad = null;
        
        public ReadSF61(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            _ScanGunSettings = null;
    
            // Init runs before the SettingsSaved subscription, so the port is opened, or the
            // notification shown, during construction.
            Init();
            _EventAggregator.GetEvent<SettingsSaved>().Subscribe(ReloadSettings);
        }

        bool _WasInitialized = false;
        private void Init()
        {
            SettingsImplementationLevel level = SettingsImplementationLevel.Facility;
            string Location = Environment.MachineName;

            if (!_WasInitialized)
            {
                //1) Grab the settings...
                _ScanGunSettings = _Container.Resolve<ScanGunSettings>("SF61 ScanGun Settings");
                if (_ScanGunSettings != null)
                {
                    _ScanGunSettings.Load(level, Location);
                    _lastLoad = DateTime.Now;
                }

                //2) If the scan gun is disabled, don't initialize anything...
                if (_ScanGunSettings.GetEnabled() == false)
                {
                    // Returning here leaves _comListener null, so later Start and Stop calls have
                    // no port to touch.
                    return;
                }
                

                //3) Initialize and define the comlistener...
                _comListener = new COMPortListener();
                // SetCOMPort turns an empty port name into COM1. Baud rate and data bits are
                // stored as text and parsed here, so "19200" gives 19200, and a non-numeric value
                // throws from int.Parse before the try below.
                _comListener.SetCOMPort(_ScanGunSettings.GetPort(), int.Parse(_ScanGunSettings.GetBaudRate()),
                    int.Parse(_ScanGunSettings.GetDataBits()), _ScanGunSettings.GetParity(), _ScanGunSettings.GetStopBits());   
            }

            // 5) Connect the scanner...
            try
            {
                _comListener.StartListening();
                // The handler is subscribed only after a successful open, so a failed start leaves
                // none attached; a listener rebuilt after a reload gets its own subscription.
                _comListener.DataWasParsed += _comListener_DataWasParsed;
            }
            catch (Exception ex)
            {
                _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload()
                {
                    Text = "Unable to start SF61 COM port listener. Please Check SF61 Configuration",
                    ReadMoreText = ex.Message,
                    ReadMoreTextTitle = "[Exception Details]"
                });
            }
        }

        /// <summary>
        /// The payload is the ASCII text of one DataReceived read, tagged with a fixed device id
        /// and name.
        /// </summary>
        private void _comListener_DataWasParsed(String scanData)
        {
            // publish the event...
            _EventAggregator.GetEvent<ScanGunDataArrivedEvent>().Publish(new DataArrivedPayload() { Data = scanData, DeviceID = "SF61B", DeviceName = "SF61B" });
        }
        /// <summary>
        /// Runs on the finalizer thread when the instance is collected and closes the port if a
        /// listener exists.
        /// </summary>
        ~ReadSF61()
        {
            Stop();
        }

        private void Read()
        {
        }

        public void Start()
        {
            if (_comListener != null)
            {
                _comListener.StartListening();
            }
        }
        public void Stop()
        {
            if (_comListener != null)
            {
                _comListener.StopListening();
            }
        }

        private void ReloadSettings(string s = "")
        {            
            //THIS IS A WORKAROUND. WE REGISTER FOR THE EVENT TWICE (ONCE IN SETUP VM AND ONCE IN THIS PLACE) AND DOUBLE PUBLISHED WHEN SAVED
            if (_lastLoad.HasValue)
            {
                TimeSpan ts = DateTime.Now.Subtract(_lastLoad.Value);
                // For example, a reload whose Init ran at 10.0 s sets _lastLoad; a duplicate
                // publish at 10.4 s gives 0.4 s, which is under 1 s, so it returns.
                if (ts < new TimeSpan(0,0,1))
                {
                    return;
                }
            }
            _ScanGunSettings = _Container.Resolve<ScanGunSettings>("SF61 ScanGun Settings");
            if (_ScanGunSettings != null)
            {
                if (_comListener != null)
                {
                    // The old port is closed first because the new listener may open the same COM
                    // port, and an open serial port cannot be opened a second time.
                    _comListener.StopListening();
                    _comListener = null;
                }
                // A gun switched on starts listening; one switched off stays stopped (Init
                // returns without a listener).
                _WasInitialized = false;
                Init();

                SettingsImplementationLevel level = SettingsImplementationLevel.Facility;
                string Location = Environment.MachineName;
                // Loads the settings object again at facility level for this machine, after Init
                // has built the new listener from it.
                _ScanGunSettings.Load(level, Location);                
            }
        }
    }
}
