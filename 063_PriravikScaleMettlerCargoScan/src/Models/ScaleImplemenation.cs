/*
 * Implements IScale for a Mettler CargoScan dimensioner. Read sends a configured command over a
 * serial port or TCP, and ParseReply turns the comma-separated reply into weight and dimensions.
 * Settings are read from and saved to station-level storage keyed by the machine name. They are
 * cached in _privateSettings by StartScale or the first Read, and dropped by Dispose. On the TCP
 * path, a failed connection is recorded in an IHardErrorContainer resolved from the container.
 * While that record is under two minutes old, Read returns its stored error result instead of
 * contacting the scale. Progress text reaches the UI through a notification event posted on the
 * WPF dispatcher.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Scale.BusinessObjects.Driver.GenericCOM;
using PriraVik.Scale.BusinessObjects.Driver.TCP;
using Priravik.Scale.Mettler.CargoScan.Enums;
using Priravik.Scale.Mettler.CargoScan.Services;
using Priravik.Scale.Mettler.CargoScan.ViewModels;
using Priravik.Scale.Mettler.CargoScan.Lookups;
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using System.Net.NetworkInformation;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Threading;


namespace Priravik.Scale.Mettler.CargoScan.Models
{
    public class ScaleImplemenation : PriraVik.Scale.BusinessObjects.Services.IScale
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Cached settings. Null until StartScale or the first Read loads them, and reset by
        /// Dispose so that the next Read reloads them.
        /// </summary>
        ScaleSettings _privateSettings;

        /// <summary>
        /// Only stores the injected services; settings are not loaded until StartScale or Read.
        /// </summary>
        public ScaleImplemenation(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }


        /// <summary>
        /// Only drops the cached settings. The object stays usable, and the next Read reloads them.
        /// </summary>
        public void Dispose()
        {
            _privateSettings = null;
        }

        public string ScaleName
        {
            get { return "Mettler CargoScan 810"; }
        }

        public string Description
        {
            get { return "Mettler CargoScan 810"; }
        }

        public string UniqueID
        {
            get { return "MettlerCargoScan20180220NZKT"; }
        }

        /// <summary>
        /// Reports the version of the assembly that holds this code.
        /// </summary>
        public string VersionNumber
        {
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public Type ControlForEditing
        {
            get { return typeof(SettingsPopupViewModel); }
        }

        /// <summary>
        /// Always true, since ControlForEditing returns a non-null type.
        /// </summary>
        public bool ControlForEditingRequired
        {
            get
            {
                if (ControlForEditing == null)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Starts from a result marked as an error, with zero weight, pounds and centimeters, which
        /// ParseReply fills on success. Serial failures are logged and returned as that error
        /// result. TCP failures other than hard errors are logged and rethrown, and exceptions from
        /// ParseReply reach the caller.
        /// </summary>
        public ScaleResults Read()
        {
            if (_privateSettings == null) LoadSettings();
            string readResult = "";
            ScaleResults result = new ScaleResults()
            {
                Error = true,
                Weight = 0.00M,
                Dimensions = new PriraVik.BusinessObjects.Dimensions() { Length = 0, Width = 0, Height = 0, Units = PriraVik.BusinessObjects.Enums.DimensionMeasurementType.Centimeters },
                DimensionsRead = false,
                Message = "Starting Read",
                Units = PriraVik.BusinessObjects.Enums.WeightType.Pounds,
                ReadTime = DateTime.Now
            };

            //Handle non asccii control letters
            string stringToSend = _privateSettings.StringToSend;
            // Expands control names written in angle brackets. For example, "<STX>W<CR>" becomes
            // "<[STX]>W<[CR]>", which splits into "[STX]", "W" and "[CR]" and is joined back as
            // the characters with codes 2, "W" and 13. Bracketed text that is not a known name is
            // kept without its brackets. A string containing only one of the two signs is sent as
            // written.
            if (stringToSend.Contains("<") && stringToSend.Contains(">"))
            {
                string[] split = stringToSend.Replace("<", "<[").Replace(">", "]>").Split(new Char[] { '<', '>' }, StringSplitOptions.RemoveEmptyEntries);
                int index = 0;
                foreach (string s in split)
                {
                    if (s.StartsWith("[") && s.EndsWith("]"))
                    {
                        string letters = s.Replace("[", "").Replace("]", "");
                        letters = AsciiControlLookUp.Lookup(letters);
                        split[index] = letters;
                    }
                    index++;
                }
                stringToSend = string.Join("", split);
            }


            // ISCOM is true only for CommunicationType.COM; any other type takes the TCP path.
            if (_privateSettings.ISCOM == true)
            {
                try
                {
                    ComPortReader comreader = new ComPortReader();
                    // Defaults used when a setting fails to parse: a 10000 ms timeout, 9600 baud
                    // and 8 data bits.
                    short temp = 0;
                    short toMilliseconds = 10000;
                    int iBaud = 9600;
                    short iDatabits = 8;
                    int baud;
                    // The timeout must parse as a short, so a setting above 32767, such as
                    // "60000", falls back to 10000. The same value is passed as both
                    // ChangeTimeouts arguments.
                    toMilliseconds = short.TryParse(_privateSettings.COMTimeOut, out temp) ? temp : toMilliseconds;
                    comreader.ChangeTimeouts(toMilliseconds, toMilliseconds);
                    iBaud = int.TryParse(_privateSettings.BaudRate, out baud) ? baud : iBaud;
                    // This falls back to 8 if the setting does not parse as a short.
                    iDatabits  = short.TryParse(_privateSettings.DataBits, out temp) ? temp : iDatabits;
                    // The port name passed on is the name of the PortType enum member.
                    comreader.ChangePortSettings(_privateSettings.SelectedComPort.ToString(), iBaud, iDatabits, _privateSettings.SelectedParity, _privateSettings.SelectedStopBits);
                    readResult = comreader.Read(stringToSend);

                    // The reader reports failure as text containing "Error:". Turning it into an
                    // exception sends it to the catch below, which logs it and returns the error
                    // result instead of parsing.
                    if (readResult.Contains("Error:"))
                    {
                        throw new Exception("Scale Error. " + readResult);
                    }
                }

                catch (Exception ex)
                {
                    if (_Logger.LoggingEnabled())
                    {
                        _Logger.Log(ex.Message, "Scale Error (COM)", Priority.High, 32, TraceEventType.Error);
                    }
                    result.Error = true;
                    result.Message = ex.Message;
                    // Returned rather than thrown, so a serial failure reaches the caller as Error
                    // true with the exception message.
                    return result;
                }
            }
            else
            {
                string IP = _privateSettings.IPAddress;

                // Resolved from the container on every read. The two-minute lockout carries across
                // reads only if this resolves to the same instance each time.
                IHardErrorContainer HardError = _Container.Resolve<IHardErrorContainer>();
                // A hard error is on record. A successful ping clears the stored time, but the
                // two-minute test below uses the copy taken first, so a read inside the window
                // still returns the cached result when one exists. An exception from this ping is
                // not caught here.
                if (HardError.LastErrorTime != null)
                {
                    DateTime lasterror = (DateTime)HardError.LastErrorTime;
                    PingReply pingreply = CanIPing(IP);
                    if (pingreply.Status == IPStatus.Success)
                    {
                        HardError.LastErrorTime = null;
                    }
                    // Inside two minutes, with a cached result, that result is returned without
                    // contacting the scale; for example, an error at 10:00 blocks reads until
                    // 10:02.
                    if ((lasterror.AddMinutes(2) > DateTime.Now) && (HardError.HardErrorScaleResult != null))
                    {
                        if (HardError.HardErrorScaleResult == null)
                        {
                            HardError.HardErrorScaleResult = new ScaleResults()
                            {
                                Error = true,
                                Message = "Scale is disable due to communication error.",
                                Weight = 0,
                                Units = PriraVik.BusinessObjects.Enums.WeightType.Pounds,
                                DimensionsRead = false
                            };
                        }
                        return HardError.HardErrorScaleResult;
                    }
                    else // timeout has exceeded Need to reset
                    {
                        // Once the window has passed, or when no result is cached, the stored time
                        // is cleared and a fresh read is tried.
                        HardError.LastErrorTime = null;
                    }
                }





                try
                {
                    // A 500 ms ping gates the connection. An unreachable address caches an "Unable
                    // to reach" result, starts the two-minute window and returns that result. A
                    // null reply skips this check.
                    PingReply pingreply = CanIPing(IP);
                    if (pingreply != null && pingreply.Status != IPStatus.Success)
                    {
                        HardError.HardErrorScaleResult = new ScaleResults()
                            {
                                Error = true,
                                Weight = 0,
                                DimensionsRead = false,
                                Message =  "Unable to reach " + IP + ".",
                                Units = PriraVik.BusinessObjects.Enums.WeightType.Pounds
                            };
                            HardError.LastErrorTime = DateTime.Now;
                            return HardError.HardErrorScaleResult;
                    }
                    TCP tcpreader = new TCP();
                    short temp = 0;
                    short toMilliseconds = 10000;
                    // Timeout and port are parsed as shorts, so values above 32767 fall back to
                    // the defaults; for example, a port setting of "50000" gives port 8000.
                    toMilliseconds = short.TryParse(_privateSettings.IPTimeOut, out temp) ? temp : toMilliseconds;
                    tcpreader.ChangeTimeouts(toMilliseconds, toMilliseconds);
                    short iPort = 8000;
                    iPort = short.TryParse(_privateSettings.IPPort, out temp) ? temp : iPort;

                    // Each notification call blocks this thread for 200 ms after queuing the
                    // message.
                    UpdateNotificationArea("Reading CargoScan.........");

                    readResult = tcpreader.ReadScaleTCP(IP, iPort, stringToSend);

                    UpdateNotificationArea("");

                    // A reply containing both "Error:" and "Hard" caches a communication-error
                    // result and starts the two-minute window. Any other error reply is thrown,
                    // logged below and rethrown.
                    if (readResult.Contains("Error:"))
                    {
                        if (readResult.Contains("Hard"))
                        {
                            HardError.LastErrorTime = DateTime.Now;
                            HardError.HardErrorScaleResult = new ScaleResults()
                            {
                                Error = true,
                                DimensionsRead = false,
                                Message = "There was a communication error.\nThe scale will be disabled for 2 minute(s) from " + HardError.LastErrorTime.ToString() + " , \nor until connection is made.",
                                Weight = 0
                            };

                            return HardError.HardErrorScaleResult;
                        }
                        else
                        {
                            throw new Exception("Scale Error. " + readResult);
                        }
                    }

                }
                catch (Exception ex)
                {
                    if (_Logger.LoggingEnabled())
                    {
                        _Logger.Log(ex.Message, "Scale Error (TCP)", Priority.High, 32, TraceEventType.Error);
                    }
                    // Rethrown, so TCP failures reach the caller, while serial failures are
                    // returned as results.
                    throw ex;
                }
            }
            // Reached only when no error branch returned or threw, with readResult holding the raw
            // reply.
            return ParseReply(readResult, result);
        }

        /// <summary>
        /// Turns one reply of the scale into the result, taking each value from the 1-based field
        /// position that the settings give. Throws when an error field holds a code other than
        /// "0000".
        /// </summary>
        public ScaleResults ParseReply(string readResult, ScaleResults result)
        {
            #region proccess results

            // Settings hold 1-based field numbers as text. short.Parse throws if one is empty or
            // not a number, and a number past the reply's field count makes the array index throw.
            // An error-field number of 0 turns that check off, leaving its code at "0000".
            short iweightErrorField = short.Parse(_privateSettings.WeightErrorField);
            short idimErrorField = short.Parse(_privateSettings.DimError);
            Boolean isWeightError = iweightErrorField == 0 ? false : true;
            Boolean isDimError = idimErrorField == 0 ? false : true;
            string WeightResults = "0000";
            string DimResults = "0000";
            // Fields are split on commas only, with no trimming, so "0000 " does not equal "0000".
            // Example: the reply "0000,12.5,30.4,20.6,10.5", with weight error field 1, weight
            // field 2, length 3, width 4, height 5 and dim error 0, gives weight 12.5 and
            // dimensions 30, 21 and 10.
            string[] delimiters = readResult.Split(new char[] { ',' });


            if (isWeightError)
            {
                WeightResults = string.Format("{0}", delimiters[iweightErrorField - 1]);
            }
            if (isDimError)
            {
                DimResults = string.Format("{0}", delimiters[idimErrorField - 1]);
            }

            // Any code other than "0000" logs and throws, including an error field that is present
            // but empty. The message carries both codes.
            if (DimResults != "0000" || WeightResults != "0000")
            {
                result.Message = "Dimensionalizer read Error.  Dim Error Code = " + DimResults + "; Weight Error Code = " + WeightResults;
                if (_Logger.LoggingEnabled())
                {
                    _Logger.Log(result.Message, "Scale Error (TCP)", Priority.High, 32, TraceEventType.Error);
                }
                throw new Exception(result.Message);

            }

            result.Message = "Success";
            // Both codes are "0000" at this point, so this is always true.
            result.DimensionsRead = (DimResults == "0000") ? true : false;
            result.ReadTime = DateTime.Now;
            short ReadWeightfield = short.Parse(_privateSettings.WeightField);

            decimal validate = 0;
            // An unparsable weight field gives 0 instead of failing. decimal.TryParse uses the
            // current culture.
            decimal.TryParse(delimiters[ReadWeightfield - 1], out validate);
            result.Weight = validate;


            short ReadLengthfield = short.Parse(_privateSettings.LengthField);
            short ReadWidthfield = short.Parse(_privateSettings.WidthField);
            short ReadHeightfield = short.Parse(_privateSettings.HeightField);

            int directresults = 0;
            double rounder = Math.Round(Convert.ToDouble(delimiters[ReadLengthfield - 1]));
            bool worked = int.TryParse(rounder.ToString("0"), out directresults);
            result.Dimensions.Length = worked ? directresults : 0;

            int directresults2 = 0;
            double rounder2 = Math.Round(Convert.ToDouble(delimiters[ReadWidthfield - 1]));
            bool worked2 = int.TryParse(rounder2.ToString("0"), out directresults2);
            result.Dimensions.Width = worked2 ? directresults2 : 0;

            int directresults3 = 0;
            double rounder3 = Math.Round(Convert.ToDouble(delimiters[ReadHeightfield - 1]));
            bool worked3 = int.TryParse(rounder3.ToString("0"), out directresults3);
            result.Dimensions.Height = worked3 ? directresults3 : 0;

            // Units come from the settings, replacing the pounds and centimeters set in Read.
            result.Units = _privateSettings.SelectedWeightType;
            result.Dimensions.Units = _privateSettings.SelectedDimUnitType;
            result.Error = false;

            return result;

            #endregion


        }




        public void StopScale()
        {

        }

        /// <summary>
        /// Always reloads the settings, unlike Read, which loads them only when none are cached.
        /// </summary>
        public void StartScale()
        {
            LoadSettings();
        }

        private void LoadSettings()
        {
            _privateSettings = ( ScaleSettings)Settings;
        }

        /// <summary>
        /// Each get loads the station-level store for this machine name and builds a new
        /// ScaleSettings. Each set validates the value, writes every field back as text, then
        /// saves.
        /// </summary>
        public object Settings
        {
            get 
            {
                var implementationLevel = PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.Station;
                string stationID = System.Environment.MachineName;
                MyScaleSettings _settings = _Container.Resolve<MyScaleSettings>();
                _settings.Load(implementationLevel, stationID);

                // Getter and setter use the same key strings, including
                // "TCP=Port-DimensionalizerCSN810". Changing a key in only one of them would split
                // the stored value.
                var item = _settings.GetSettingItem("CommunicationType-DimensionalizerCSN810");
                // Enum-typed items are read from ValueEnum and cast below; the other items are
                // read from Value as text.
                var CommType = item.ValueEnum;

                item = _settings.GetSettingItem("COM-BaudRate-DimensionalizerCSN810");
                var Baudrate = item.Value;

                item = _settings.GetSettingItem("COM-Port-DimensionalizerCSN810");
                var Comport = item.ValueEnum;

                item = _settings.GetSettingItem("COM-Parity-DimensionalizerCSN810");
                var Parity = item.ValueEnum;

                item = _settings.GetSettingItem("COM-StopBits-DimensionalizerCSN810");
                var Stopbits = item.ValueEnum;

                item = _settings.GetSettingItem("COM-DataBits-DimensionalizerCSN810");
                var Databits = item.Value;

                item = _settings.GetSettingItem("COM-TimeOut-DimensionalizerCSN810");
                var COMTimeout = item.Value;

                item = _settings.GetSettingItem("TCP-Address-DimensionalizerCSN810");
                var IpAddress = item.Value;

                item = _settings.GetSettingItem("TCP=Port-DimensionalizerCSN810");
                var IpPort = item.Value;

                item = _settings.GetSettingItem("TCP-TimeOut-DimensionalizerCSN810");
                var IpTimeout = item.Value;

                item = _settings.GetSettingItem("StringToSend-DimensionalizerCSN810");
                var StringtoSend = item.Value;

                item = _settings.GetSettingItem("WeightField-DimensionalizerCSN810");
                var Wf = item.Value;

                item = _settings.GetSettingItem("WeightUnits-DimensionalizerCSN810");
                var Wu = item.ValueEnum;

                item = _settings.GetSettingItem("WeightErrorField-DimensionalizerCSN810");
                var WE = item.Value;

                item = _settings.GetSettingItem("LengthField-DimensionalizerCSN810");
                var LenF = item.Value;

                item = _settings.GetSettingItem("WidthField-DimensionalizerCSN810");
                var WidF = item.Value;

                item = _settings.GetSettingItem("HeightField-DimensionalizerCSN810");
                var HeightF = item.Value;

                item = _settings.GetSettingItem("DIMErrorField-DimensionalizerCSN810");
                var DimE = item.Value;

                item = _settings.GetSettingItem("DIMUnits-DimensionalizerCSN810");
                var Du = item.ValueEnum;

                // Values are assigned through the ScaleSettings setters, which apply their checks;
                // for example, a non-numeric stored baud rate loads as "9600".
                return new ScaleSettings() 
                { 
                    SelectedCommunicationType = (CommunicationType)CommType,
                    BaudRate = Baudrate,
                    SelectedComPort = (PriraVik.Scale.BusinessObjects.Enums.PortType)Comport,
                    SelectedParity = (System.IO.Ports.Parity)Parity,
                    SelectedStopBits = (System.IO.Ports.StopBits)Stopbits,
                    DataBits = Databits,
                    COMTimeOut = COMTimeout,
                    IPAddress = IpAddress,
                    IPPort = IpPort,
                    IPTimeOut = IpTimeout,
                    StringToSend = StringtoSend,
                    WeightField = Wf,
                    WeightErrorField = WE,
                    SelectedWeightType = (PriraVik.BusinessObjects.Enums.WeightType)Wu,
                    LengthField = LenF,
                    WidthField = WidF,
                    HeightField = HeightF,
                    DimError = DimE,
                    SelectedDimUnitType = (PriraVik.BusinessObjects.Enums.DimensionMeasurementType)Du
                };
            }
            set 
            {
                if (value == null)
                {
                    throw new Exception("Can not save unpopulated settings.");
                }
                // An exact type comparison, so a subclass of ScaleSettings is rejected as well.
                if(value.GetType() != typeof(ScaleSettings))
                {
                    throw new Exception("Invalid settings type");
                }
                ScaleSettings settings = (ScaleSettings)value;
                var implementationLevel = PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.Station;
                string stationID = System.Environment.MachineName;
                MyScaleSettings _settings = _Container.Resolve<MyScaleSettings>();
                _settings.Load(implementationLevel, stationID);

                var item = _settings.GetSettingItem("CommunicationType-DimensionalizerCSN810");
                // Enums are stored as their member names; for example, CommunicationType.COM is
                // stored as "COM".
                item.Value = settings.SelectedCommunicationType.ToString();

                item = _settings.GetSettingItem("COM-BaudRate-DimensionalizerCSN810");
                item.Value = settings.BaudRate.ToString();

                item = _settings.GetSettingItem("COM-DataBits-DimensionalizerCSN810");
                item.Value = settings.DataBits.ToString();

                item = _settings.GetSettingItem("COM-StopBits-DimensionalizerCSN810");
                item.Value = settings.SelectedStopBits.ToString();

                item = _settings.GetSettingItem("COM-Parity-DimensionalizerCSN810");
                item.Value = settings.SelectedParity.ToString();

                item = _settings.GetSettingItem("COM-Port-DimensionalizerCSN810");
                // ComPort and SelectedComPort share one field, so either gives the same value.
                item.Value = settings.ComPort.ToString();

                item = _settings.GetSettingItem("COM-TimeOut-DimensionalizerCSN810");
                item.Value = settings.COMTimeOut.ToString();

                item = _settings.GetSettingItem("TCP-Address-DimensionalizerCSN810");
                item.Value = settings.IPAddress.ToString();

                item = _settings.GetSettingItem("TCP=Port-DimensionalizerCSN810");
                item.Value = settings.IPPort.ToString();

                item = _settings.GetSettingItem("TCP-TimeOut-DimensionalizerCSN810");
                item.Value = settings.IPTimeOut.ToString();

                item = _settings.GetSettingItem("StringToSend-DimensionalizerCSN810");
                item.Value = settings.StringToSend.ToString();

                item = _settings.GetSettingItem("WeightField-DimensionalizerCSN810");
                item.Value = settings.WeightField.ToString();

                item = _settings.GetSettingItem("WeightUnits-DimensionalizerCSN810");
                item.Value = settings.SelectedWeightType.ToString();

                item = _settings.GetSettingItem("WeightErrorField-DimensionalizerCSN810");
                item.Value = settings.WeightErrorField.ToString();

                item = _settings.GetSettingItem("LengthField-DimensionalizerCSN810");
                item.Value = settings.LengthField.ToString();

                item = _settings.GetSettingItem("WidthField-DimensionalizerCSN810");
                item.Value = settings.WidthField.ToString();

                item = _settings.GetSettingItem("HeightField-DimensionalizerCSN810");
                item.Value = settings.HeightField.ToString();

                item = _settings.GetSettingItem("DIMErrorField-DimensionalizerCSN810");
                item.Value = settings.DimError.ToString();

                item = _settings.GetSettingItem("DIMUnits-DimensionalizerCSN810");
                item.Value = settings.SelectedDimUnitType.ToString();
                // Nothing reaches the store until this Save call, made after every item is set.
                _settings.Save(implementationLevel, stationID);
            }
        }

        /// <summary>
        /// Sends one ICMP echo with a 500 ms timeout. Ping.Send throws on a null or unresolvable
        /// address rather than returning a status.
        /// </summary>
        private PingReply CanIPing(string IPAddress)
        {
            PingReply reply;
            Ping p;
            p = new Ping();
            reply = p.Send(IPAddress, 500);
            return reply;
        }

        /// <summary>
        /// Queues the publish on the WPF dispatcher without waiting for it, then sleeps 200 ms on
        /// the calling thread.
        /// </summary>
        private void UpdateNotificationArea(string Message)
        {
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload { Text = Message, Color = System.Windows.Media.Colors.Gray });
                }));
            Thread.Sleep(200);
        }

        /// <summary>
        /// Publishes an empty string on the clear event directly, not through the dispatcher.
        /// </summary>
        private void ClearNotificationArea()
        {
            _EventAggregator.GetEvent<NotificationAreaClear>().Publish("");
        }
    }
}
