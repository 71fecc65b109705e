/*
 * Reads one measurement from a QubeVu dimensioning device through its web service and turns it
 * into a ScaleResults value for IScale consumers. Read loads and caches ScaleSettings on first use
 * and queries the device status. It fills weight according to the selected mode and copies the
 * dimensions. In the REMOVE status it also downloads the tracker image and collects barcode text.
 * Settings are read from and written to MyScaleSettings at the local level, keyed by machine name.
 * LastFile keeps the last downloaded image path in the global data store, so repeated reads of one
 * capture skip the download.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Scale.BusinessObjects.Services;
using IScale = PriraVik.Scale.BusinessObjects.Services.IScale;
using PriraVik.Scale.QubeVu.Services;
using PriraVik.Scale.QubeVu.ViewModels;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace PriraVik.Scale.QubeVu.Models
{
    public class ScaleImplemenation : IScale
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Resolved lazily by the LastFile getter. The setter uses it as it is, so it needs a prior
        /// get; Read performs that get in its comparison before assigning.
        /// </summary>
        private IGlobalDataStore _memoryDatastore;
        /// <summary>
        /// Local copy of the last file name; the getter always returns the store entry and
        /// overwrites this copy with it.
        /// </summary>
        string _LastFile;
        /// <summary>
        /// Backed by the store entry under the key below, so the value survives across instances
        /// that share the store.
        /// </summary>
        public string LastFile
        {
            get
            {
                try
                {
                    if (_memoryDatastore == null)
                    {
                        _memoryDatastore = _Container.Resolve<IGlobalDataStore>();
                    }
                    string key = "QubeVuLastFile";


                    // Any exception from resolving the store or reading the entry, including a
                    // null item, is caught below and yields an empty string. Read then treats the
                    // next file name as new and downloads it.
                    string itemValue = _memoryDatastore.GetItem(key).ToString();

                    _LastFile = itemValue;
                    return itemValue;
                }
                catch (Exception ex)
                {
                    ToLog("Unable to get last file name from memorystore" + Environment.NewLine + ex.Message, errorNumber: 1, eventType: TraceEventType.Error);
                    return "";
                }


            }
            set
            {
                try
                {
                    string key = "QubeVuLastFile";
                    // Updates an existing entry or adds a new one. On an exception the name is
                    // kept only in _LastFile and the failure is logged.
                    if (_memoryDatastore.ItemExists(key))
                    {
                        _memoryDatastore.UpdateItem(key, value);
                    }
                    else
                    {
                        _memoryDatastore.AddItem(key, value);
                        _LastFile = value;
                    }

                }
                catch (Exception ex)
                {
                    _LastFile = value;
                    ToLog("Unable to update " + value + " to memorystore" + Environment.NewLine + ex.Message, errorNumber: 1, eventType: TraceEventType.Error);
                }


            }
        }
        /// <summary>
        /// Dependencies come from Unity. Settings are not loaded here but by StartScale, or lazily
        /// by the first Read.
        /// </summary>
        public ScaleImplemenation(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _Container.Resolve<IGlobalDataStore>();
        }

        /// <summary>
        /// Cached settings. Null means Read must load them first; this is the state after
        /// construction and after Dispose.
        /// </summary>
        private ScaleSettings _privateSettings;

        /// <summary>
        /// Only drops the cached settings, so the next Read or StartScale reloads them from
        /// storage.
        /// </summary>
        public void Dispose()
        {
            _privateSettings = null;
        }

        #region Interface implementation
        public string ScaleName
        {
            get
            {
                return "QubeVu";
            }
        }
        public string Description
        {
            get
            {
                return "QubeVu Scale Dimensionalizer";
            }
        }
        public string UniqueID
        {
            get
            {
                // Fixed identifier string, returned unchanged on every get.
                return "FA24BB0C258F490DB8BB004AE0B6BD4C";
            }
        }
        public string VersionNumber
        {
            get
            {
                // Reports the version of the assembly containing this class.
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }
        public Type ControlForEditing
        {
            get
            {
                return typeof(SettingsPopupViewModel);
            }
        }
        /// <summary>
        /// Always true, because ControlForEditing returns a non-null type.
        /// </summary>
        public bool ControlForEditingRequired
        {
            get
            {
                return ControlForEditing != null;
            }
        }
        /// <summary>
        /// Writes through the logger only when one was injected and logging is enabled, tagged with
        /// the module name. Otherwise the message is dropped.
        /// </summary>
        private void ToLog(string message, int errorNumber = 0, TraceEventType eventType = TraceEventType.Information)
        {
            if (_Logger != null)
            {
                if (_Logger.LoggingEnabled())
                {
                    _Logger.Log(message, Priority: Priority.Normal, ModuleName: PriraVik.Scale.QubeVu.Models.ModuleName.Name, ErrorNumber: errorNumber, TraceEventType: eventType);
                }
            }
        }
        /// <summary>
        /// Makes one synchronous status call per invocation and never throws: every exception ends
        /// in a returned ScaleResults with Error set.
        /// </summary>
        public PriraVik.Client.Infrastructure.Services.ScaleResults Read()
        {
            if (_privateSettings == null)
            {
                LoadSettings();
            }
            // Starts as an error with zero weight and zero-inch dimensions, and only the branches
            // below clear Error. For example, a status such as READY returns Error true with
            // Message "Starting Read", but with dimensions filled in.
            ScaleResults ret = new ScaleResults() { Error = true, Units = WeightType.Pounds, Message = "Starting Read", ReadTime = DateTime.Now, Weight = 0M, Dimensions = new PriraVik.BusinessObjects.Dimensions() { Length = 0, Width = 0, Height = 0, Units = DimensionMeasurementType.Inch }, DimensionsRead = false, WeightRead = false };
            try
            {
                string ip = this._privateSettings.IP;
                // A new client is created per call, pointed at the device IP with the configured
                // timeout (1000 by default in MyScaleSettings).
                QubeVuService cpFunctionSvc = new QubeVuService();
                string url = "http://" + ip + "/WebServices/QubeVuService";
                cpFunctionSvc.Url = url;
                cpFunctionSvc.Timeout = _privateSettings.TimeOut;

                QVStatus status = cpFunctionSvc.Status();
                if (_Logger != null)
                {
                    if (_Logger.LoggingEnabled())
                    {
                        _Logger.Log(status.ToString(), Priority: Priority.Normal, ModuleName: PriraVik.Scale.QubeVu.Models.ModuleName.Name, ErrorNumber: 0, TraceEventType: TraceEventType.Information);
                    }
                }

                #region When mode is IMAGING or REMOVE, it is receive date from scale

                if (status.Status == "IMAGING" || status.Status == "REMOVE")
                {
                    // In DIMS mode no weight is expected, so clearing Error here is what marks the
                    // read as successful.
                    if (this._privateSettings.SelectedMode == Mode.DIMS)
                    { //if IMAGING or REMOVE, should only set the dimensions
                        ret.Weight = 0M;
                        ret.WeightRead = false;
                        // if weight reading is not enabled, it is neccessary to return a non-error indication here - indicate  that weighing has been disabled
                        ret.Error = false;
                        // empty message.
                        ret.Message = "";
                    }
                    else if (this._privateSettings.SelectedMode == Mode.DIMS_WEIGHT)
                    {
                        ret.WeightRead = false;
                        var res = status.CapturedData.ScaleData;
                        string _weight = res.DisplayWeight;
                        try
                        {
                            // Splits the display text on whitespace and expects a number then a
                            // unit. For example, "12.5 LB" gives Weight 12.5 in pounds, and "3.2
                            // kg" gives Kilograms after ToUpper. Any other unit keeps the initial
                            // Pounds.
                            String[] Split = Regex.Split(_weight, "\\s");
                            decimal _decimal; bool isFloat = decimal.TryParse(Split[0], out _decimal);
                            if (isFloat)
                            {
                                ret.Weight = isFloat ? _decimal : 0.0M;
                                // A display weight with no whitespace, such as "12.5", has no
                                // second element, so this index throws and the catch below reports
                                // "Unable to parse weight.".
                                switch (Split[1].ToUpper())
                                {
                                    case "LB":
                                        ret.Units = WeightType.Pounds;
                                        break;
                                    case "KG":
                                        ret.Units = WeightType.Kilograms;
                                        break;
                                    default:
                                        break;
                                }

                                ret.Error = false;
                                ret.Message = "Weight Parsed: " + res.DisplayWeight;
                                ret.WeightRead = true;
                            }
                            else
                            {
                                // Reached when the first token is not a number, for example "---
                                // LB". The weight is reset and the message points the user at the
                                // device and ToolBox settings.
                                ret.Error = true;
                                ret.Message = "Please verify the QubeVu Settings are correct for the connected Scale in the QubeVu configuration and ToolBox settings.";
                                ret.Units = WeightType.Pounds;
                                ret.Weight = 0.00M;
                                ret.WeightRead = false;
                                ToLog(ret.Message, eventType: TraceEventType.Error);
                            }
                        }
                        catch (Exception ex)
                        {
                            ret.Error = true;
                            ret.Message = "Unable to parse weight.";
                            ToLog("Unable to parse weight" + Environment.NewLine + ex.Message, errorNumber: 1, eventType: TraceEventType.Error);
                        }
                    }
                    // Set for every mode once the status is IMAGING or REMOVE, even when weight
                    // parsing failed.
                    ret.DimensionsRead = true;
                }

                #endregion

                // dimension data is sent during either the IMAGING or REMOVE status.
                ret.Dimensions = new PriraVik.BusinessObjects.Dimensions()
                {
                    Length = RoundUpDown((double)status.CapturedData.Dimensions.Length),
                    Width = RoundUpDown((double)status.CapturedData.Dimensions.Width),
                    Height = RoundUpDown((double)status.CapturedData.Dimensions.Height),
                    Units = status.CapturedData.Dimensions.DimUnit.ToUpper() == "IN" ?
                    PriraVik.BusinessObjects.Enums.DimensionMeasurementType.Inch : PriraVik.BusinessObjects.Enums.DimensionMeasurementType.Centimeter
                };

                #region Dimensionizer Data Capture
                // The dimension copy just above runs for every status. Each value is rounded by
                // RoundUpDown, and any unit text other than "IN" (any case) counts as centimeters.
                // An exception from missing captured data there goes to the outer catch. Only
                // REMOVE goes on to fetch the image and barcodes.
                if (status.Status == "REMOVE")
                {
                    // save the tracker image that was sent with the return -- this is also the image that can be saved.
                    if (status.CapturedData.TrackerImage != null)
                    {
                        // get the image name
                        string tracker_url = "http://" + ip + status.CapturedData.TrackerImage.Url;
                        // GetFileName keeps only the last path segment of the capture id, and a
                        // null id becomes an empty name.
                        string cap_id = System.IO.Path.GetFileName(status.CaptureId ?? "");

                        using (WebClient webClient = new WebClient())
                        {
                            // The file name is LabelsPath, then today's date formatted yyyyMMdd-,
                            // then the capture id and .bmp. For example, capture id "abc" gives
                            // LabelsPath + "yyyyMMdd-abc.bmp" with the date filled in.
                            var file = PriraVik.Client.Infrastructure.Paths.LabelsPath + DateTime.Now.ToString("yyyyMMdd-") + cap_id + ".bmp"; ;
                            // Reading LastFile here also resolves the data store that the setter
                            // needs. The download happens only when the name differs, so repeated
                            // REMOVE reads of one capture on the same day reuse the file. The name
                            // is recorded before downloading, so a failed download still blocks a
                            // retry under that name.
                            if (LastFile != file)
                            {
                                LastFile = file;
                                webClient.DownloadFile(tracker_url, file);
                            }

                            // The path is reported even when the download was skipped.
                            ret.AdditionalData.Add("TrackerImage", file);
                        }


                    }

                    // pick up barcode data from high resolution image, if a barcode is present
                    if (status.CapturedData.HighResImages != null && status.CapturedData.HighResImages.Length > 0)
                    {
                        Console.WriteLine("High res image: {0}", status.CapturedData.HighResImages[0].Url);
                        // Only the first high-resolution image is examined. Barcode texts are
                        // joined with "|", so "A1" and "B2" give "A1|B2", and an empty string is
                        // reported when there are none.
                        if (status.CapturedData.HighResImages[0].Barcodes != null && status.CapturedData.HighResImages[0].Barcodes.Length > 0)
                        {
                            List<string> barcodes = new List<string>();
                            foreach (var barcode in status.CapturedData.HighResImages[0].Barcodes)
                            {
                                barcodes.Add(barcode.TextData);
                            }
                            var barcodeString = String.Join("|", barcodes.ToArray());
                            ret.AdditionalData.Add("Barcodes", barcodeString);
                            return ret;
                        }
                        else
                        {
                            Console.WriteLine("No Barcode Found.");
                            ret.AdditionalData.Add("Barcodes", "");
                            return ret;
                        }
                    }
                }

                #endregion
                return ret;
            }
            catch (Exception ex)
            {
                // Fields already filled before the exception stay in ret. Error is forced true and
                // the exception text is appended to the message.
                ret.Message = "Communication error with QubeVu." + Environment.NewLine + ex.Message; ret.Error = true;
                ToLog("Communication error with QubeVu." + Environment.NewLine + ex.Message, errorNumber: 2, eventType: TraceEventType.Critical);
                return ret;
            }
        }
        /// <summary>
        /// Rounds to the nearest whole number using Math.Round's default round-half-to-even rule,
        /// so 10.6 gives 11, 2.5 gives 2 and 3.5 gives 4. Text that does not parse as an int, such
        /// as a value beyond int range, gives 0.
        /// </summary>
        public int RoundUpDown(double toRound)
        {
            int fakeout = 0;
            fakeout = int.TryParse(Math.Round(Convert.ToDouble(toRound)).ToString("0"), out fakeout) ? fakeout : 0;
            return fakeout;
        }
        /// <summary>
        /// Converts to double and uses the same rounding, so 2.5M also gives 2.
        /// </summary>
        public int RoundUpDown(decimal toRound)
        {
            return RoundUpDown((double)toRound);
        }
        public void StopScale()
        {

        }
        /// <summary>
        /// Loads settings up front; otherwise Read would load them on its first call.
        /// </summary>
        public void StartScale()
        {
            LoadSettings();
        }

        private void LoadSettings()
        {
            _privateSettings = (ScaleSettings)this.Settings;
        }
        /// <summary>
        /// Each get loads MyScaleSettings for this machine at the local level and builds a new
        /// ScaleSettings copy. Edits to a returned object are not stored until it is assigned back
        /// through the setter.
        /// </summary>
        public object Settings
        {
            get
            {
                PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel impLevel = SettingsImplementationLevel.Local;
                string module = Environment.MachineName;
                MyScaleSettings settings = _Container.Resolve<MyScaleSettings>();
                settings.Load(impLevel, module);
                return new ScaleSettings()
                {
                    IP = settings.GetSettingItem(MyScaleSettings.Key_IP).Value,
                    TimeOut = settings.GetSettingItem(MyScaleSettings.Key_TimeOut).ValueInt,
                    SelectedMode = (Mode)settings.GetSettingItem(MyScaleSettings.Key_Mode).ValueEnum
                };
            }
            set
            {
                // Rejects null, and any type other than exactly ScaleSettings (including
                // subclasses), by throwing.
                if (value == null)
                {
                    throw new Exception("Can not save unpopulated settings.");
                }
                if (value.GetType() != typeof(ScaleSettings))
                {
                    throw new Exception("Invalid settings type");
                }

                ScaleSettings localValue = (ScaleSettings)value;

                SettingsImplementationLevel impLevel = SettingsImplementationLevel.Local;
                string module = Environment.MachineName;
                MyScaleSettings settings = _Container.Resolve<MyScaleSettings>();

                settings.Load(impLevel, module);

                settings.GetSettingItem(MyScaleSettings.Key_IP).Value = localValue.IP;
                settings.GetSettingItem(MyScaleSettings.Key_TimeOut).ValueInt = localValue.TimeOut;
                settings.GetSettingItem(MyScaleSettings.Key_Mode).ValueEnum = localValue.SelectedMode;
                // Only persists to storage. This instance's cached _privateSettings is not
                // refreshed, so a running scale keeps its old values until LoadSettings runs
                // again.
                settings.Save(impLevel, module);
            }
        }
        #endregion
    }
}
