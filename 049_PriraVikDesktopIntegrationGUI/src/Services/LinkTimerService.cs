// The service behind ILinkTimerService. It keeps the Link timers
// (TimerConfigurationPopupViewModel edits them) and, while the timer is switched on
// (TimerChangeStatus), raises the Link "Timer Fired" event (TimerEvent) for each timer that is due.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Integration.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using Unity;

namespace PriraVik.Desktop.Integration.GUI.Services
{
    public class LinkTimerService : ILinkTimerService
    {
        internal const string TIMER_EVENT = "TimerIntervalExpired_20160301";

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private readonly List<System.Timers.Timer> _Timers = new List<System.Timers.Timer>();
        private bool _Enabled;

        public LinkTimerService(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _EventAggregator.GetEvent<TimerChangeStatus>().Subscribe(ChangeStatus, true);
            _EventAggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Subscribe(s => Register(), true);
            _EventAggregator.GetEvent<ExitApplicationNotification>().Subscribe(s => Stop(), true);
        }

        /// <summary>The file the timers are kept in.</summary>
        public static string FileName { get { return Paths.SettingsPath + "LinkTimers.xml"; } }

        public List<TimerItem> Load()
        {
            if (!File.Exists(FileName)) { return new List<TimerItem>(); }
            using (var reader = new StreamReader(FileName))
            {
                return (List<TimerItem>)new XmlSerializer(typeof(List<TimerItem>)).Deserialize(reader);
            }
        }

        public void Save(List<TimerItem> k)
        {
            using (var writer = new StreamWriter(FileName, false))
            {
                new XmlSerializer(typeof(List<TimerItem>)).Serialize(writer, k ?? new List<TimerItem>());
            }
            Register();
        }

        /// <summary>
        /// (Re)builds one clock per saved timer: an interval timer ticks at its period, a time of
        /// day timer polls every 400 ms and fires once at its time. The shell shows its timer icon
        /// while there are timers.
        /// </summary>
        public void Register()
        {
            Stop();
            List<TimerItem> items = Load();
            lock (_Timers)
            {
                foreach (TimerItem item in items)
                {
                    double interval;
                    try { interval = item.MilliSeconds; } catch (Exception) { continue; }
                    if (item.Validate != "" || interval <= 0) { continue; }
                    TimerItem timerItem = item;
                    var clock = new System.Timers.Timer(interval) { AutoReset = true };
                    clock.Elapsed += (s, e) => Tick(timerItem);
                    _Timers.Add(clock);
                    clock.Enabled = _Enabled;
                }
            }
            _EventAggregator.GetEvent<TimerShowIcon>().Publish(items.Count > 0);
        }

        private void ChangeStatus(bool enabled)
        {
            _Enabled = enabled;
            lock (_Timers)
            {
                foreach (var clock in _Timers) { clock.Enabled = enabled; }
            }
        }

        private void Stop()
        {
            lock (_Timers)
            {
                foreach (var clock in _Timers) { clock.Stop(); clock.Dispose(); }
                _Timers.Clear();
            }
        }

        /// <summary>Raises the Link timer event for a timer that is due.</summary>
        internal void Tick(TimerItem item)
        {
            if (!_Enabled) { return; }
            if (item.Type == TimerType.TimeOfDay && !item.Fired) { return; }
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("UniqueID", item.TimerUniqueName);
            values.Add("EventID", TIMER_EVENT);
            _Container.Resolve<IIntegrationWizardEngine>().ProcessEvent(TIMER_EVENT, values);
        }
    }
}
