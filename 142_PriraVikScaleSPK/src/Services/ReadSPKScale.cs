/*
 * Keeps the latest dimensions and weight read from the SPK scale over a serial port. Construction
 * resolves and loads the computer-level settings, builds a COMPortListener from them and starts
 * it, and each frame the listener parses replaces SPKScaleResult. Start and Stop open and close
 * the port, and Stop also leaves an error result. A SettingsSaved event calls ReloadSettings,
 * which rebuilds the listener with the new port values unless settings were loaded within the last
 * second.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Scale.SPK.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.IO.Ports;

namespace PriraVik.Scale.SPK.Services
{
    public class ReadSPKScale : IReadSPKScale
    {
        #region Class Level Declarations 

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;

        COMPortListener _comListener;

        MyScaleSettings _scaleSettings;
        /// <summary>
        /// Time of the last settings load. Null means no load yet, and ReloadSettings skips any
        /// call that arrives within one second of this time.
        /// </summary>
        DateTime? _lastLoad;

        #endregion // end class level declarations

        private bool _WasInitialized = false;

        /// <summary>
        /// Accepts external settings but ignores null. It stamps the load time, so a reload within
        /// the next second is skipped.
        /// </summary>
        public void SetSettings(MyScaleSettings m)
        {
            if (m != null)
            {
                _scaleSettings = m;
                _lastLoad = DateTime.Now;
            }
        }

        private ScaleResults _lastRead;
        public ScaleResults SPKScaleResult
        {
            get
            {
                // Until the first frame arrives, readers get a placeholder with zero kilograms, no
                // dimensions read and the message Init.
                if (_lastRead == null)
                {
                    _lastRead = new ScaleResults { Weight = 0.00M, Units = WeightType.Kilograms, Error = false, DimensionsRead = false, Message = "Init", ReadTime = DateTime.Now };
                }
                return _lastRead;
            }
            set
            {
                _lastRead = value;
            }
        }

        #region constructor & destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        public ReadSPKScale(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            _scaleSettings = null;
            Init();

            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.SettingsSaved>().Subscribe(ReloadSettings);
        }

        /// <summary>
        /// When the COM port listener has parsed the data from the scale, set the scale's read result to the parsed data.
        /// </summary>
        /// <param name="obj"></param>
        private void _comListener_DataWasParsed(ScaleResults obj)
        {           
            // Called from the serial port's DataReceived event, which runs on a worker thread
            // rather than the UI thread.
            SPKScaleResult = obj;
        }

        /// <summary>
        /// This subscribes the COM port listener to the DataParsed event, which will cause the scale to read
        /// the dimensions from the SPK Pro2000.
        /// </summary>
        private void Init()
        {
            SettingsImplementationLevel level = SettingsImplementationLevel.Computer;
            var machineName = System.Environment.MachineName;
            // While the flag is false, any previous listener is stopped, with errors ignored, and
            // replaced by a new one built from freshly loaded settings.
            if (!_WasInitialized)
            {
                _scaleSettings = _Container.Resolve<MyScaleSettings>("PriraVik.Scale.SPK Settings");
                if (_scaleSettings != null)
                {
                    _scaleSettings.Load(level, machineName);
                    _lastLoad = DateTime.Now;
                }
                try
                {
                    if (_comListener != null) _comListener.StopListening();
                }
                catch (Exception) { }

                _comListener = new COMPortListener();
                _comListener.SetCOMPort(_scaleSettings.GetPort(), Int32.Parse(_scaleSettings.GetBaudRate()), Int32.Parse(_scaleSettings.GetDataBits()), _scaleSettings.GetParity(), _scaleSettings.GetStopBits());
                _comListener.DataWasParsed += _comListener_DataWasParsed;            
            }
            _comListener.StartListening();
        }

        ~ReadSPKScale()
        {
            if (_comListener != null) Stop();
        }

        private void Read()
        {
            
        }

        #endregion // end constructor & destructor

        #region IScale
        public void Start()
        {
            Init();
            // Init has already started listening, so this second call returns immediately.
            _comListener.StartListening();
        }

        public void Stop()
        {
            _comListener.StopListening();
            // Replacing the result means consumers see Error set and the message Scale Stopped
            // instead of the last frame.
            this.SPKScaleResult = new ScaleResults
            {
                Error = true,
                Weight = 0.00M,
                Units = WeightType.Kilograms,
                Dimensions = new Dimensions(),
                DimensionsRead = false,
                WeightRead = false,
                Message = "Scale Stopped."
            };
            // An old load time lets the next ReloadSettings pass the one-second check and rebuild
            // the listener.
            _lastLoad = new DateTime(1900, 1, 1);
        }

        public void ReloadSettings()
        {
            ReloadSettings("");
        }

        /// <summary>
        /// Subscribed to the event when settings change.  It loads the new settings.
        /// Previously there was no check if the settings changed, where losding the
        /// settings repeatedly would cause the scale to stop and start, causing a delay
        /// in weight/dimension responses.
        /// </summary>
        public void ReloadSettings(string s)
        {
            // Throttle: for example, a save 0.4 s after the last load returns here, while one 1.5
            // s later goes on to reload.
            if (_lastLoad.HasValue)
                if (DateTime.Now.Subtract(_lastLoad.Value) < new TimeSpan(0, 0, 1))
                    return;

            _scaleSettings = _Container.Resolve<MyScaleSettings>("PriraVik.Scale.SPK Settings");
            if (_scaleSettings != null)
            {
                // The listener is stopped and the flag cleared so that Init builds a new listener
                // from the new port values. Init also loads the settings and stamps the load time.
                if (_comListener != null)
                {
                    _comListener.StopListening();
                    _WasInitialized = false;
                    Init();    
                }
                SettingsImplementationLevel level = SettingsImplementationLevel.Computer;
                var machineName = System.Environment.MachineName;
                // This load does not update _lastLoad, so only the path through Init restarts the
                // one-second window.
                _scaleSettings.Load(level, machineName);
            }
        }

        #endregion
    }
}
