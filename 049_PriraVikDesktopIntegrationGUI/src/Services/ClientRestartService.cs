/*
 * Watches for a restart request saved from another machine and offers the user a restart when one
 * appears. After the toolbox loads, it waits one minute, records the load time, then polls
 * machine-level link settings on a timer. A request counts only when it names a different machine
 * and is dated after the recorded load time. Answering Yes resets that time and publishes the
 * exit-and-restart event; the exit notification stops and disposes the timer.
 */
using System;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ScreenService;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Forms;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Client.Infrastructure;
using System.ComponentModel;
using PriraVik.Client.Infrastructure.Settings;
using System.Timers;
using System.Threading;

namespace PriraVik.Desktop.Integration.GUI.Services
{
    public class ClientRestartService:IClientRestartService
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        /// <summary>
        /// Cut-off for restart requests; a request dated on or before this moment counts as already
        /// seen. Written by the load worker, the reload handler and the dialog callback.
        /// </summary>
        private DateTime _LastLoadTime;
        System.Timers.Timer _Timer;
        /// <summary>
        /// Poll period in minutes; 2 gives a timer interval of 1000 * 60 * 2 = 120000 ms.
        /// </summary>
        double _waitMinutes = 2;

        public ClientRestartService(
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger
            )
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.AuthenticationCompletedAndDatabasesLoaded>().Subscribe(ToolboxLoaded);
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.ExitApplicationNotification>().Subscribe(ToolboxClosing);
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.ReloadIntegrationWizard>().Subscribe(ReloadIntegration);
        }

        private void ReloadIntegration (string s)
        {
            // Backdates the cut-off by 30 seconds, so a restart request saved up to 30 seconds
            // before this reload still passes the date check on the next poll.
            _LastLoadTime = DateTime.UtcNow.AddSeconds(-30);
        }

        private void ToolboxClosing(string s)
        {
            if (_Timer != null)
            {
                _Timer.Stop();
                _Timer.Dispose();
                _Timer = null;
            }
        }

        /// <summary>
        /// Runs the startup delay on a background worker so the event handler returns at once; the
        /// timer is created only in the completion callback, after _LastLoadTime is set.
        /// </summary>
        void ToolboxLoaded(string s1)
        {
            BackgroundWorker bg = new BackgroundWorker();
            bg.WorkerReportsProgress = true;
            bg.WorkerSupportsCancellation = false;

            bg.DoWork += (s, args) =>
            {
                Thread.Sleep(1000 * 60); // wait before starting loop...
                
                _LastLoadTime = DateTime.UtcNow;

            };

            bg.RunWorkerCompleted += (s,args) => {
                _Timer = new System.Timers.Timer();
                _Timer.Interval = 1000 * 60 * _waitMinutes;
                _Timer.Elapsed += _Timer_Elapsed;
                _Timer.Enabled = true;
                _Timer.Start();
            };

            bg.RunWorkerAsync();
        }

        private void _Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            LinkResetRequestSettings linksettings = _Container.Resolve<LinkResetRequestSettings>();

            if (linksettings != null)
            {
                linksettings.Load(SettingsImplementationLevel.Machine, "");

                // The machine check ignores requests this machine saved itself, and the date check
                // ignores requests older than the last load. If the user answers No, the cut-off
                // is unchanged, so the same request prompts again on the next tick.
                if (linksettings.MachineName != Environment.MachineName && _LastLoadTime < linksettings.RestartRequestDate)
                {
                    DialogBox db = new DialogBox();
                    db.Title = "Restart Toolbox – Integration Saved";
                    db.Message = linksettings.RestartMessage + Environment.NewLine + Environment.NewLine + "Would you like to restart now? ";
                    db.Buttons.Yes = true;
                    db.Buttons.No = true;
                    DialogBoxStatus dbstatus = DialogBoxStatus.Cancel;
                    // Show popup
                    BackgroundWorker bg = new BackgroundWorker();
                    bg.WorkerReportsProgress = true;
                    bg.WorkerSupportsCancellation = false;

                    // The dialog is shown from a worker so the elapsed handler returns without
                    // waiting; dbstatus is read only in the completion callback, after Show has
                    // returned.
                    bg.DoWork += (s, args) =>
                    {
                        DialogBoxService dialogboxService = _Container.Resolve<DialogBoxService>();
                        dbstatus = dialogboxService.Show(db);
                    };

                    bg.RunWorkerCompleted += (s, args) => {
                        if (dbstatus ==  DialogBoxStatus.Yes)
                        {
                            _LastLoadTime = DateTime.UtcNow;
                            _EventAggregator.GetEvent<ExitRestartApplication>().Publish("Integration Saved Restart Needed.");
                        }
                    };

                    bg.RunWorkerAsync();
                }
            }
        }

      
    }
}
