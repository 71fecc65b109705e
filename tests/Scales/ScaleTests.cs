using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Scale;
using PriraVik.Desktop.Scale.Services;
using PriraVik.Desktop.ScanGun.Honeywell.SF61.Services;
using PriraVik.Scale.SPK.Models;
using Unity;
using Unity.Lifetime;
using Xunit;
using CargoScan = Priravik.Scale.Mettler.CargoScan.Models;
using QubeVu = PriraVik.Scale.QubeVu.Models;

namespace PriraVik.Tests.Scales
{
    /// <summary>
    /// The scale drivers' reading of what their devices send, the master scale the shipping
    /// screens read, and the scan gun's setup. The devices are played by the tests: the QubeVu
    /// station by a loopback SOAP host, the others by the replies handed to their parsers (Mono
    /// cannot open a serial port on a pseudo terminal).
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class ScaleTests
    {
        private static readonly string Station = Environment.MachineName;

        private static IUnityContainer Container()
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterFactory<IUserSecurityPermissions>(k => null);
            c.RegisterFactory<IGlobalDataStore>(k => null);
            return c;
        }

        /// <summary>
        /// A QubeVu station on a loopback port that answers each Status call with the given state
        /// and captured data; returns the address the settings take.
        /// </summary>
        private static string ServeStation(string status, string capturedData)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                "<StatusResponse xmlns=\"http://postea.com/WebServices/QubeVu\"><StatusResult><Status>" + status + "</Status><CaptureId>captures/17</CaptureId>" +
                "<CapturedData>" + capturedData + "</CapturedData></StatusResult></StatusResponse></soap:Body></soap:Envelope>";
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    bool isStatus = (context.Request.Headers["SOAPAction"] ?? "").Contains("Status") &&
                        context.Request.Url.AbsolutePath == "/WebServices/QubeVuService";
                    byte[] body = Encoding.UTF8.GetBytes(isStatus ? envelope : "");
                    context.Response.StatusCode = isStatus ? 200 : 404;
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            return "127.0.0.1:" + port;
        }

        private const string Parcel =
            "<ScaleData><DisplayWeight>12.4 KG</DisplayWeight></ScaleData>" +
            "<Dimensions><Length>10.6</Length><Width>20.4</Width><Height>5.5</Height><DimUnit>in</DimUnit></Dimensions>";

        /// <summary>
        /// Saves the QubeVu settings the way its settings control does.
        /// </summary>
        private static void SetUpQubeVu(IUnityContainer c, string address, QubeVu.Mode mode)
        {
            c.Resolve<QubeVu.ScaleImplemenation>().Settings = new QubeVu.ScaleSettings { IP = address, TimeOut = 20000, SelectedMode = mode };
        }

        [Fact]
        public void QubeVu_MapsTheStationsReplyToAReading()
        {
            var c = Container();
            SetUpQubeVu(c, ServeStation("IMAGING", Parcel), QubeVu.Mode.DIMS_WEIGHT);
            var scale = c.Resolve<QubeVu.ScaleImplemenation>();
            scale.StartScale();

            ScaleResults r = scale.Read();

            Assert.False(r.Error, r.Message);
            Assert.Equal(12.4M, r.Weight);
            Assert.Equal(WeightType.Kilograms, r.Units);
            Assert.True(r.DimensionsRead);
            Assert.Equal(new[] { 11, 20, 6 }, new[] { r.Dimensions.Length, r.Dimensions.Width, r.Dimensions.Height });
            Assert.Equal(DimensionMeasurementType.Inch, r.Dimensions.Units);
        }

        [Fact]
        public void QubeVu_AStationThatIsNotImagingOrCannotBeReachedGivesAnError()
        {
            var c = Container();
            SetUpQubeVu(c, ServeStation("READY", Parcel), QubeVu.Mode.DIMS);
            var scale = c.Resolve<QubeVu.ScaleImplemenation>();
            scale.StartScale();
            ScaleResults idle = scale.Read();
            Assert.True(idle.Error);
            Assert.False(idle.DimensionsRead);

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string closed = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            SetUpQubeVu(c, closed, QubeVu.Mode.DIMS);
            scale.StartScale();
            ScaleResults unreachable = scale.Read();
            Assert.True(unreachable.Error);
            Assert.StartsWith("Communication error with QubeVu.", unreachable.Message);
        }

        [Fact]
        public void MasterScale_ReadsTheSavedDriverOnceSettingsAreSaved()
        {
            var c = Container();
            c.RegisterType<PriraVik.Scale.BusinessObjects.Services.IScale, QubeVu.ScaleImplemenation>("QubeVu");
            // As 070's bootstrapper registers them.
            c.RegisterType<PriraVik.Scale.BusinessObjects.Services.IScale, PriraVik.Desktop.Scale.Models.ScaleNotSelected>("Empty Scale");
            c.RegisterType<IScale, MasterScale>(new ContainerControlledLifetimeManager());
            IScale master = c.Resolve<IScale>();
            SetUpQubeVu(c, ServeStation("IMAGING", Parcel), QubeVu.Mode.DIMS_WEIGHT);
            var settings = c.Resolve<MasterScaleSettings>();
            settings.Load(SettingsImplementationLevel.Machine, Station);
            settings.Enabled = true;
            settings.ScaleType = typeof(QubeVu.ScaleImplemenation).FullName;
            settings.DimScaleType = "";
            settings.Save(SettingsImplementationLevel.Machine, Station);

            Assert.Equal("Scale disabled at this time.", master.Read().Message);

            // The scale screen's Save publishes this; sign-in starts the same reload after the
            // settings migration, whose notification payload Mono cannot load.
            c.Resolve<IEventAggregator>().GetEvent<PriraVik.Desktop.Scale.Events.ScaleSettingsSavedEvent>().Publish("Master Scale Saved");
            ScaleResults r = master.Read();

            Assert.False(r.Error, r.Message);
            Assert.Equal(12.4M, r.Weight);
            Assert.Equal("QubeVu", r.AdditionalData["ScaleName"]);
        }

        /// <summary>The SPK reader holding the frame its port parsed last.</summary>
        private class SPKReader : PriraVik.Scale.SPK.Services.IReadSPKScale
        {
            public ScaleResults SPKScaleResult { get; set; }
            public void Start() { }
            public void Stop() { }
            public void ReloadSettings() { }
            public void SetSettings(PriraVik.Scale.SPK.Services.MyScaleSettings m) { }
        }

        [Fact]
        public void MasterScale_ReadsOneSPKFrameTwice()
        {
            var c = Container();
            c.RegisterInstance<PriraVik.Scale.SPK.Services.IReadSPKScale>(new SPKReader { SPKScaleResult = SPKDataParser.Parse("\u0002L+0012W+0010H+0008V S+0056.2\u0003") });
            c.RegisterType<IScale, MasterScale>(new ContainerControlledLifetimeManager());
            IScale master = c.Resolve<IScale>();
            var settings = c.Resolve<MasterScaleSettings>();
            settings.Load(SettingsImplementationLevel.Machine, Station);
            settings.Enabled = true;
            settings.ScaleType = typeof(ScaleImplemenation).FullName;
            settings.DimScaleType = "";
            settings.Save(SettingsImplementationLevel.Machine, Station);
            c.Resolve<IEventAggregator>().GetEvent<PriraVik.Desktop.Scale.Events.ScaleSettingsSavedEvent>().Publish("Master Scale Saved");

            ScaleResults first = master.Read();
            ScaleResults second = master.Read();

            Assert.Equal(new decimal?[] { 56.2M, 56.2M }, new[] { first.Weight, second.Weight });
            Assert.False(second.Error, second.Message);
        }

        /// <summary>
        /// The CargoScan's settings as its control saves them: fields 1-4 weight and dimensions,
        /// fields 5 and 6 the error codes.
        /// </summary>
        private static CargoScan.ScaleImplemenation CargoScan810()
        {
            var c = Container();
            var scale = c.Resolve<CargoScan.ScaleImplemenation>();
            var s = (CargoScan.ScaleSettings)scale.Settings;
            s.WeightErrorField = "5";
            s.DimError = "6";
            s.SelectedWeightType = WeightType.Kilograms;
            s.SelectedDimUnitType = DimensionMeasurementType.Centimeters;
            scale.Settings = s;
            scale.StartScale();
            return scale;
        }

        [Fact]
        public void CargoScan_ReadsWeightAndDimensionsFromTheReplyFields()
        {
            ScaleResults r = CargoScan810().ParseReply("12.5,30.4,20.6,10.5,0000,0000", new ScaleResults());

            Assert.False(r.Error);
            Assert.Equal(12.5M, r.Weight);
            Assert.Equal(WeightType.Kilograms, r.Units);
            Assert.True(r.DimensionsRead);
            Assert.Equal(new[] { 30, 21, 10 }, new[] { r.Dimensions.Length, r.Dimensions.Width, r.Dimensions.Height });
            Assert.Equal(DimensionMeasurementType.Centimeters, r.Dimensions.Units);
        }

        [Fact]
        public void CargoScan_AnErrorCodeInTheReplyFailsTheRead()
        {
            var e = Assert.Throws<Exception>(() => CargoScan810().ParseReply("12.5,30,20,10,0000,0012", new ScaleResults()));

            Assert.Contains("Dim Error Code = 0012", e.Message);
        }

        [Fact]
        public void SPK_ParsesAFrameFromSTXToETX()
        {
            ScaleResults metric = SPKDataParser.Parse("\u0002L+0012.5W+0010.4H+0008.6V S+0025.5K CS\u0003");
            Assert.Equal(new[] { 13, 10, 9 }, new[] { metric.Dimensions.Length, metric.Dimensions.Width, metric.Dimensions.Height });
            Assert.Equal(25.5M, metric.Weight);
            Assert.Equal(WeightType.Kilograms, metric.Units);
            Assert.Equal(DimensionMeasurementType.Centimeters, metric.Dimensions.Units);
            Assert.True(metric.DimensionsRead);

            ScaleResults imperial = SPKDataParser.Parse("\u0002L+0012W+0010H+0008V S+0056.2\u0003");
            Assert.Equal(56.2M, imperial.Weight);
            Assert.Equal(WeightType.Pounds, imperial.Units);
            Assert.Equal(DimensionMeasurementType.Inches, imperial.Dimensions.Units);
        }

        private class SetupView : PriraVik.Desktop.ScanGun.Honeywell.SF61.Views.ISetupPopupView
        {
            public int DisplayIndex { get; set; }
            public PriraVik.Client.Infrastructure.IViewModel ViewModel { get; set; }
        }

        private static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++) System.Threading.Thread.Sleep(50);
            Assert.True(done());
        }

        [Fact]
        public void ScanGun_SetupSavesWhereTheReaderLoadsAfterSignIn()
        {
            var c = Container();
            c.RegisterType<IScaleGeneralSettings, ScaleGeneralSettings>();
            var saved = new System.Collections.Generic.List<string>();
            c.Resolve<IEventAggregator>().GetEvent<SettingsSaved>().Subscribe(saved.Add, true);
            var setup = new PriraVik.Desktop.ScanGun.Honeywell.SF61.ViewModels.SetupPopupViewModel(
                new SetupView(), c.Resolve<IEventAggregator>(), c, c.Resolve<ILogger>(), null);

            setup.WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Maximized;
            WaitFor(() => setup.NewLineChar != null); // the last value the load sets
            setup.Enabled = true;
            setup.COMPort = "/dev/ttySF61";
            setup.SaveCommand.Execute(null);
            WaitFor(() => saved.Contains("Scangun"));

            // What ReadSF61 loads after sign-in.
            var gun = c.Resolve<ScanGunSettings>("SF61 ScanGun Settings");
            gun.Load(SettingsImplementationLevel.Facility, Station);
            Assert.True(gun.GetEnabled());
            Assert.Equal("/dev/ttySF61", gun.GetPort());
            Assert.Equal("19200", gun.GetBaudRate());
        }
    }
}
