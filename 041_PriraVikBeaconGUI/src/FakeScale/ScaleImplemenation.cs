/*
 * Mock scale: each Read returns newly generated random dimensions and weight rather than a device
 * reading. Name, description and ID are fixed strings, and the version comes from the executing
 * assembly. StartScale copies Settings into a private field, but Settings always returns null and
 * discards writes, so that field stays null. Two private helpers publish to the notification area
 * through the event aggregator.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Scale.BusinessObjects.Services;
using IScale = PriraVik.Scale.BusinessObjects.Services.IScale;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Media;

namespace PriraVik.Beacon.GUI.FakeScale
{
    public class ScaleImplemenation : IScale
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        private PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions _SecurityRegistry;
        private TestingScaleSettings _privateSettings;

        public ScaleImplemenation(IEventAggregator eventaggregator, IUnityContainer container, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// Dispose only writes a debug line and drops the cached settings.
        /// </summary>
        public void Dispose()
        {
            Debug.Print("Disposed.");
            _privateSettings = null;
        }

        public string ScaleName
        {
            get { return "Beacon Mock Scale Tester"; }
        }

        public string Description
        {
            get { return "Beacon Mock Scale Tester"; }
        }

        public string UniqueID
        {
            get { return "BeaconMockScaleTesterNZ20180314"; }
        }

        public string VersionNumber
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public Type ControlForEditing
        {
            get { return typeof(ViewModels.FakeScaleSettingsPopupViewModel); }
        }

        /// <summary>
        /// ControlForEditing returns a typeof constant, which is never null, so this is always
        /// true.
        /// </summary>
        public bool ControlForEditingRequired
        {
            get
            {
                if (ControlForEditing == null) return false;
                return true;
            }
        }

        public ScaleResults Read()
        {
            Random r = new Random();
            ScaleResults s = new ScaleResults();
            s.Dimensions = new Dimensions();
            // NextDouble lies in [0,1), so truncation gives Height 1..17, Length 2..13, Width
            // 3..17 and Weight 1..17. For example, 0.5 gives Height (int)8.5 + 1 = 9.
            s.Dimensions.Height = (int)(r.NextDouble() * 17) + 1;
            s.Dimensions.Length = (int)(r.NextDouble() * 12) + 2;
            s.Dimensions.Width = (int)(r.NextDouble() * 15) + 3;
            s.Dimensions.Units = PriraVik.BusinessObjects.Enums.DimensionMeasurementType.English;
            s.Weight = ((int)(r.NextDouble() * 17) + 1);
            s.WeightRead = true;
            s.DimensionsRead = true;
            s.WeightRead = true;
            s.WeightScaleName = "Beacon Fake Scale";
            s.DimScaleName = s.WeightScaleName;
            return s;
        }

        public void StopScale()
        {
        }

        public void StartScale()
        {
            LoadSettings();
        }

        private void LoadSettings()
        {
            // Settings returns null, and casting null to a class type succeeds, so
            // _privateSettings ends up null.
            _privateSettings = (TestingScaleSettings)this.Settings;
        }

        public object Settings
        {
            get { return null; }
            set { }
        }

        private void UpdateNotificationArea(string Message)
        {
            // BeginInvoke queues the publish on the UI dispatcher so subscribers receive it on
            // that thread, and then the caller sleeps 200 ms. If the caller is the UI thread
            // itself, the queued publish can only run after the sleep ends.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload()
                {
                    Text = Message,
                    Color = Colors.Gray
                }
                );
            }));
            System.Threading.Thread.Sleep(200);
        }

        private void ClearNotificationArea()
        {
            // Unlike UpdateNotificationArea, the clear event is published directly on the calling
            // thread, with an empty string payload.
            _EventAggregator.GetEvent<NotificationAreaClear>().Publish("");
        }
    }
}
