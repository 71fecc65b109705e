/*
 * Schedules a daily restart of the application at a configured time of day. After login it loads
 * the settings, waits five minutes on a background worker, and then starts a 20-second timer. Each
 * tick checks whether the time falls in the minute after the restart time; if it does, a countdown
 * starts and a Yes/No/Cancel prompt is shown. When the countdown expires, the restart event is
 * published unless Cancel was chosen, while Yes publishes it at once. Saving settings reloads them
 * and clears any countdown, and exit stops and disposes the timer.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Restart.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.ComponentModel;
using System.Linq;
using System.Timers;

namespace PriraVik.Desktop.Restart.Services
{
    public class RestartService : IRestartService
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private Timer _Timer;
        private TimeSpan _RestartTimeSpan;
        /// <summary>
        /// Minutes between the prompt and the forced restart, also quoted in the dialog text.
        /// </summary>
        private int _countdownWaitInMinutes=5;
        /// <summary>
        /// Delay after login before the timer starts; 5 gives 300,000 ms in InitializeTimer.
        /// </summary>
        private int _minutesToWaitForLoadingSettings=5;
        private bool _RestartEnabled = true;

        /// <summary>
        /// Deadline of the running countdown. Null means none, and the tick check only prompts when
        /// it is null.
        /// </summary>
        private DateTime? _CountDown = null;
        private bool _RestartCancelled = false;

        public RestartService(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            // Fallback of 01:42, replaced when LoadSettings finds the settings collection.
            _RestartTimeSpan = new TimeSpan(1,42,0);
            _Timer = new Timer();
            // Stays disabled until LoadSettings reads the Enabled value, so ticks before then
            // return at once.
            _RestartEnabled = false;

            _EventAggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Subscribe(InitializeAfterLogin);
            _EventAggregator.GetEvent<SettingsSaved>().Subscribe(LoadSettings);
            _EventAggregator.GetEvent<ExitApplicationNotification>().Subscribe(ToolboxClosing);
        }



        private void InitializeAfterLogin(string s)
        {
            LoadSettings();
            InitializeTimer();
        }

        void ToolboxClosing(string s)
        {
            // Once the timer is cleared, a repeated exit notification does nothing.
            if (_Timer != null)
            {
                _Timer.Stop();
                _Timer.Dispose();
                _Timer = null;
            }
        }

        private void InitializeTimer()
        {
            // With 5 minutes this is 1000 * 5 * 60 = 300,000 ms.
            int wait = (1000 * _minutesToWaitForLoadingSettings) * 60;
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler((s, args) =>
            {
                // The sleep blocks the worker thread, not the login event's caller.
                System.Threading.Thread.Sleep(wait);
            });

            bw.RunWorkerCompleted+=new RunWorkerCompletedEventHandler((s, args) => 
            {
                // Replaces the unstarted timer from the constructor. System.Timers.Timer raises
                // Elapsed on thread-pool threads.
                _Timer = new Timer(20000); // 20 seconds
                _Timer.Elapsed += new ElapsedEventHandler(_Timer_Elapsed);
                _Timer.Enabled = true;
                _Timer.Start();
            }
            );

            bw.RunWorkerAsync();

        }

        void _Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!_RestartEnabled)
            {
                return;
            }
            TimeSpan now = DateTime.Now.TimeOfDay;

            // With 01:42, a tick at 01:42:15 falls inside the open window (01:42:00, 01:43:00),
            // but one at exactly 01:42:00 does not. The null check stops later ticks in the same
            // minute from prompting again.
            if (now > _RestartTimeSpan && now < _RestartTimeSpan.Add(new TimeSpan(0,1,0)) && _CountDown==null)
            {
                _CountDown = DateTime.Now.AddMinutes(_countdownWaitInMinutes);
                _RestartCancelled = false;
                PromptReboot();
            }
            else
            {
                if (_CountDown != null)
                {
                    // When the deadline passes, the restart goes ahead whatever the dialog state,
                    // unless Cancel was chosen.
                    if (_CountDown < DateTime.Now)
                    {
                        // Clearing the deadline first lets the next day's window start a new
                        // countdown.
                        _CountDown = null;
                        if (!_RestartCancelled)
                        {
                            _EventAggregator.GetEvent<ExitRestartApplication>().Publish("Yes we should reboot");
                        }
                        // Reset so the next countdown starts out uncancelled.
                        _RestartCancelled = false;
                    }
                }
            }
        }

        private void PromptReboot()
        {
            DialogBox db = new DialogBox { Title = "Toolbox Restart?", Message = "Toolbox will reboot in " + _countdownWaitInMinutes + " minutes at " + DateTime.Now.AddMinutes(_countdownWaitInMinutes).ToString("HH:mm") + "; would you like restart Toolbox now?  If you need more time please select cancel and Toolbox will reboot at its next scheduled restart time." };
            db.Buttons.Yes = true;
            db.Buttons.Cancel = true;
            db.Buttons.No = true;
            // If Show throws, status stays Pending, and the default branch below does nothing.
            DialogBoxStatus status = DialogBoxStatus.Pending;

            // The dialog runs on a worker so the tick returns at once. RunWorkerCompleted then
            // reads the status that the DoWork lambda captured.
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;
            bw.DoWork += new DoWorkEventHandler( (s, args) =>
            {
                var dialogBox = _Container.Resolve<DialogBoxService>();
                status = dialogBox.Show(db);
            });
            bw.RunWorkerCompleted+= new RunWorkerCompletedEventHandler( (s, args) =>
            {
                // Yes restarts at once. Cancel keeps the countdown but skips its restart, so nothing
                // happens until the next day's window. No leaves the countdown running.
                switch (status)
                {
                    case DialogBoxStatus.Yes:
                        _EventAggregator.GetEvent<ExitRestartApplication>().Publish("Yes we should reboot");
                        break;
                    case DialogBoxStatus.Cancel:
                        _RestartCancelled = true;
                        break;
                    default:
                        break;
                }
            }
            );
            bw.RunWorkerAsync();
        }


        private void LoadSettings(string s = "")
        {
            // Saving settings during a countdown drops it, so that pending restart no longer
            // fires.
            _CountDown = null;
            // Loads the machine-level values stored under this computer's name.
            SettingsImplementationLevel sil = SettingsImplementationLevel.Machine;
            string machine = System.Environment.MachineName;

            var cachesettings = _Container.Resolve<ISettingsCollection>(SettingsName.Name);
            if (cachesettings != null)
            {
                cachesettings.Load(sil, machine);

                int hrs=0;
                int mins=0;

                // First throws InvalidOperationException if any of the three keys is missing from
                // Values.
                _RestartEnabled = cachesettings.Values.First(k => k.Key == RestartSettings.Key_Enabled).ValueBool;
                hrs = cachesettings.Values.First(k => k.Key == RestartSettings.Key_Hours).ValueInt;
                mins = cachesettings.Values.First(k => k.Key == RestartSettings.Key_Minute).ValueInt;

                // Hour 1 and minute 42 give 01:42:00, the start of the one-minute window checked
                // on each tick.
                _RestartTimeSpan = new TimeSpan(hrs, mins, 0); 
            }
        }
    }
}
