/*
 * Bridges application events to the single ReadSF61 service. Start and stop requests and
 * application exit call Start or Stop on it. Completion of authentication and database loading
 * resolves it, and that alone loads settings and opens the port.
 */
using System;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.ScanGun.Honeywell.SF61.Models;

namespace PriraVik.Desktop.ScanGun.Honeywell.SF61.Services
{
    public class StartStop : IStartStop
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        public StartStop(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            _EventAggregator.GetEvent<ScanGunStartListening>().Subscribe(StartListener);
            _EventAggregator.GetEvent<ScanGunStopListening>().Subscribe(StopListener);
            _EventAggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Subscribe(ToolboxStarted);
            // Exit reuses the stop handler, so the port is closed when the application shuts down.
            _EventAggregator.GetEvent<ExitApplicationNotification>().Subscribe(StopListener);

        }

        private void ToolboxStarted(String s)
        {
            // The result is discarded; resolving is enough because the ReadSF61 constructor starts
            // listening and the container keeps the instance.
            _Container.Resolve<IReadSF61>();
        }

        private void StartListener(String s = "")
        {            
            try
            {
                // On a first resolve the constructor has already opened the port, so Start returns
                // at once because the listener is already listening.
                IReadSF61 termread = _Container.Resolve<IReadSF61>();
                termread.Start();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void StopListener(String s = "")
        {
            try
            {
                // A first resolve here builds the service, which opens the port before this call
                // closes it.
                IReadSF61 termread = _Container.Resolve<IReadSF61>();
                termread.Stop();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //IStartStop
        public delegate void StartStopDelegate(object sender, StartStopArg e);
        StartStopDelegate _event;
        public event StartStopDelegate StartStopEvent
        {
            add
            {
                _event += value as StartStopDelegate;
            }
            remove
            {
                _event -= value as StartStopDelegate;
            }
        }

        //implemenation
        private Boolean _IsStarted;
        public Boolean IsStarted
        {
            get { return _IsStarted; }
            set { _IsStarted = value; }
        }
    }
    public class StartStopArg : EventArgs
    {
        public bool startItUp { get; set; }
    }
}
