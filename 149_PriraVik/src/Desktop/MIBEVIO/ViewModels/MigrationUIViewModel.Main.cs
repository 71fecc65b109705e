using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Xml.Linq;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.MIBEVIO.Enums;
using PriraVik.Desktop.MIBEVIO.Events;
using PriraVik.Desktop.MIBEVIO.Models;
using PriraVik.Desktop.MIBEVIO.Utilities;
using PriraVik.Desktop.MIBEVIO.Views;
using PriraVik.MIBEVIO.BusinessObjects.Models;
using PriraVik.Rating.BusinessObjects.Enums;
using Unity;
using Databases = PriraVik.MIBEVIO.BusinessObjects.Models.Databases;

namespace PriraVik.Desktop.MIBEVIO.ViewModels
{
    /// <summary>
    /// The "Customer Tools Migration" screen, and what the install wizard (018) calls: Migrate
    /// reads the legacy install's files (meters, freight accounts, address book, third party
    /// accounts, boxes, settings and batch profiles) and writes them to the program's database,
    /// registering each meter with the carrier's web services on the way.
    /// </summary>
    public partial class MigrationUIViewModel : PopupViewModelBase, IMigrationUIViewModel
    {
        #region Fields

        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator;
        private ILogger _Logger;
        /// <summary>
        /// The status dialog's job id while the screen's command runs a migration; null when 018
        /// calls Migrate, so no status messages are sent then.
        /// </summary>
        private string _UniqueID;
        private ProfileSettingsHandler _ProfileSettings;
        private List<ProfileItem> _ProfileItems = new List<ProfileItem>();
        private ProfileItem _ProfileItem = new ProfileItem();
        private Profile _SelectedDefaultProfile;

        // One entry each once the settings file is read (see LoadSystemSettings).
        private List<MIBEVIO_FunctionalitySettings> objFS = new List<MIBEVIO_FunctionalitySettings>();
        private List<MIBEVIO_PackageSettings> objPKG = new List<MIBEVIO_PackageSettings>();
        private List<MIBEVIO_ExpressFreightSettings> objExpFrt = new List<MIBEVIO_ExpressFreightSettings>();
        private List<MIBEVIO_DisplayRateSettings> objDisplay = new List<MIBEVIO_DisplayRateSettings>();
        private List<MIBEVIO_TrackSettings> objTrack = new List<MIBEVIO_TrackSettings>();
        private List<MIBEVIO_HandlingSettings> objBasicHand = new List<MIBEVIO_HandlingSettings>();
        private List<MIBEVIO_AdvancedHandlingSettings> objAdvHand = new List<MIBEVIO_AdvancedHandlingSettings>();

        #endregion

        public MigrationUIViewModel(IMigrationUIView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
            : base(view, container, Models.ModuleName.Name, Models.ModuleName.Name, "MigrationUI", PopupWindowState.Normal)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _ProfileSettings = new ProfileSettingsHandler(_Container, _EventAggregator);
            // After Save, the stored profile is read back into _ProfileItems.
            _EventAggregator.GetEvent<UserProfileReloadProfile>().Subscribe(UpdateProfile);

            SelectedDefaultProfile = new Profile();
            objLTLFrt = new List<MIBEVIO_LTLFreightSettings>();
            BatchRatingProfiles = new List<MIBEVIO_BatchRateSettings>();
            BatchTransitProfiles = new List<MIBEVIO_BatchTransitSettings>();
            BatchTrackingProfiles = new List<MIBEVIO_BatchTrackSettings>();
            TotalInsertInfo = new ToolboxInserts();
            Meters = new List<MIBEVIO_MetersDB>();
            LTLAccounts = new List<MIBEVIO_LTLAccountsDB>();
            AddressBook = new List<MIBEVIO_AddressBookDB>();
            ThirdPartyAccounts = new List<MIBEVIO_ThirdPartyAccountDB>();
            Boxes = new List<MIBEVIO_BoxesDB>();
            Hubs = new ObservableCollection<string>();
            MIBEVIODatabasePath = Models.Paths.DatabasePath();
            LoadSmartPostHubs();
        }

        #region Properties

        /// <summary>
        /// The legacy install's folder, ending with a separator; the installed one by default.
        /// </summary>
        private string _MIBEVIODatabasePath;
        public string MIBEVIODatabasePath
        {
            get { return _MIBEVIODatabasePath; }
            set
            {
                _MIBEVIODatabasePath = value;
                OnPropertyChanged("MIBEVIODatabasePath");
            }
        }

        public Profile SelectedDefaultProfile
        {
            get { return _SelectedDefaultProfile; }
            set
            {
                _SelectedDefaultProfile = value;
                OnPropertyChanged("SelectedDefaultProfile");
            }
        }

        /// <summary>
        /// "HubID-HubName" for each hub in SmartPostHubs, in the same order.
        /// </summary>
        public ObservableCollection<string> Hubs { get; set; }
        public ObservableCollection<PriraVik.BusinessObjects.SmartPostHub> SmartPostHubs { get; set; }

        public List<MIBEVIO_MetersDB> Meters { get; set; }
        public List<MIBEVIO_LTLAccountsDB> LTLAccounts { get; set; }
        public List<MIBEVIO_AddressBookDB> AddressBook { get; set; }
        public List<MIBEVIO_ThirdPartyAccountDB> ThirdPartyAccounts { get; set; }
        public List<MIBEVIO_BoxesDB> Boxes { get; set; }

        private DelegateCommand<object> _MigrateCommand;
        /// <summary>
        /// The screen's button: runs Migrate with a status dialog.
        /// </summary>
        public ICommand MigrateCommand
        {
            get
            {
                if (_MigrateCommand == null)
                    _MigrateCommand = new DelegateCommand<object>(param =>
                    {
                        _UniqueID = Guid.NewGuid().ToString();
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(new OpenStatusEvent
                        {
                            JobGUID = _UniqueID,
                            Title = Models.ModuleName.Name,
                            Message = "Starting migration from " + MIBEVIODatabasePath
                        });
                        Migrate();
                    });
                return _MigrateCommand;
            }
        }

        #endregion

        #region Migrate

        /// <summary>
        /// Runs the migration on a background worker. MIBEVIOMigrationCompletedEvent is published
        /// when it ends, carrying the summary of what was inserted.
        /// </summary>
        public void Migrate()
        {
            string summary = string.Empty;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (s, args) => { summary = RunMigration(MIBEVIODatabasePath); };
            worker.RunWorkerCompleted += (s, args) =>
            {
                if (args.Error != null)
                    summary = "Migration: " + args.Error.Message;
                if (_UniqueID != null)
                {
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = _UniqueID });
                    _UniqueID = null;
                }
                _EventAggregator.GetEvent<MIBEVIOMigrationCompletedEvent>().Publish(summary);
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Reads the legacy files in path, then inserts: meters (through the carrier's web
        /// services) with their senders, one sender per freight account, the address book, third
        /// party accounts, boxes, the default profile's settings and the batch profiles.
        /// </summary>
        private string RunMigration(string path)
        {
            CustomLogger customLog = new CustomLogger();
            TotalInsertInfo = new ToolboxInserts();
            customLog.LogMessages.Add(Environment.NewLine + DateTime.Now + " Migrating " + path);

            UpdateNotification("Reading the Customer Tools files.");
            Meters = LoadRows<MIBEVIO_MetersDB>(path + Constants.AccountsFileName, customLog);
            LTLAccounts = LoadRows<MIBEVIO_LTLAccountsDB>(path + Constants.LTLAccountsFileName, customLog);
            AddressBook = LoadRows<MIBEVIO_AddressBookDB>(path + Constants.AddressBookFileName, customLog);
            ThirdPartyAccounts = LoadRows<MIBEVIO_ThirdPartyAccountDB>(path + Constants.ThirdPartyAccountsFileName, customLog);
            Boxes = LoadRows<MIBEVIO_BoxesDB>(path + Constants.BoxesFileName, customLog);
            foreach (MIBEVIO_AddressBookDB item in AddressBook)
            {
                item.Zip = ValidateZip(item.Zip, item.Country);
                item.State = ValidateState(item.State, item.Country);
            }

            if (Meters.Count > 0)
            {
                try
                {
                    CreateWebServiceMeter();
                }
                catch (Exception ex)
                {
                    customLog.LogMessages.Add(Environment.NewLine + "CreateWebServiceMeter: " + ex.Message);
                }
            }
            // Freight senders take the account number and credentials of the first meter that
            // was registered.
            MIBEVIO_MetersDB firstMeter = Meters.FirstOrDefault(k => k.SuccessfulSubscribe);
            if (firstMeter != null)
            {
                Databases db = new Databases(_Container);
                foreach (MIBEVIO_LTLAccountsDB ltl in LTLAccounts)
                {
                    UpdateNotification("Inserting freight sender: " + ltl.AccountName);
                    CreateUniqueSender(ltl, firstMeter, db);
                }
            }
            else if (LTLAccounts.Count > 0)
            {
                customLog.LogMessages.Add(Environment.NewLine + "Freight accounts not migrated: no meter was registered.");
            }

            AddressBookInsert(new CustomLogger(), new List<string>());
            ThirdPartyInsert(customLog);
            DimensionsInsert(customLog);

            UpdateNotification("Migrating settings to the default profile.");
            try
            {
                LoadDefaultProfile();
                LoadSystemSettings(path);
            }
            catch (Exception ex)
            {
                customLog.LogMessages.Add(Environment.NewLine + "Profile: " + ex.Message);
            }

            LoadBatchSettings(path);
            CreateBatch();

            Models.Paths.WriteMigrationPath();
            MIBEVIOMigratedFlag.Migrated = true;

            string summary = $"Meters = {TotalInsertInfo.WebServiceCount}, Senders = {TotalInsertInfo.SenderCount}, " +
                             $"Freight senders = {TotalInsertInfo.UniqueSenderLTLCount}, Address book = {TotalInsertInfo.AddressBookCount}, " +
                             $"Third party accounts = {TotalInsertInfo.ThirdPartyCount}, Boxes = {TotalInsertInfo.DimensionCount}";
            customLog.LogMessages.Add(Environment.NewLine + DateTime.Now + " " + summary + Environment.NewLine);
            WriteToLog(customLog.LogMessages);
            return summary;
        }

        /// <summary>
        /// Finds or creates the default profile, as UpdateProfile does, and takes its clean items,
        /// here on the calling thread so the settings are applied to them before Save.
        /// </summary>
        private void LoadDefaultProfile()
        {
            SetDefaultorCreateProfile();
            SelectedDefaultProfile.DatabaseID = _Container.Resolve<DefaultUserProfileEnabledSettings>().DefaultUserProfileName;
            _ProfileItems = _Container.Resolve<ILoadUserProfile>().CleanProfile;
        }

        /// <summary>
        /// Each element under the root of file is one row; its child elements set the members of
        /// the same name. A missing file gives no rows.
        /// </summary>
        private List<T> LoadRows<T>(string file, CustomLogger customLog) where T : new()
        {
            List<T> rows = new List<T>();
            if (!File.Exists(file))
                return rows;
            try
            {
                foreach (XElement row in XDocument.Load(file).Root.Elements())
                {
                    T item = new T();
                    foreach (XElement field in row.Elements())
                    {
                        PropertyInfo p = typeof(T).GetProperty(field.Name.LocalName);
                        if (p != null && p.CanWrite)
                            SetFromText(item, p, field.Value);
                    }
                    rows.Add(item);
                }
            }
            catch (Exception ex)
            {
                customLog.LogMessages.Add(Environment.NewLine + file + " ==> " + ex.Message);
            }
            return rows;
        }

        /// <summary>
        /// Sets a string, flag, number or enum member from its text.
        /// </summary>
        private static void SetFromText(object target, PropertyInfo p, string text)
        {
            Type t = p.PropertyType;
            if (t == typeof(string))
                p.SetValue(target, text);
            else if (t.IsEnum)
            {
                if (Enum.GetNames(t).Contains(text))
                    p.SetValue(target, Enum.Parse(t, text));
            }
            else if (t == typeof(bool) || t == typeof(int) || t == typeof(decimal))
                p.SetValue(target, Convert.ChangeType(text, t, CultureInfo.InvariantCulture));
        }

        private void ThirdPartyInsert(CustomLogger customLog)
        {
            Databases db = new Databases(_Container);
            foreach (MIBEVIO_ThirdPartyAccountDB item in ThirdPartyAccounts)
            {
                try
                {
                    ThirdParty tp = new ThirdParty();
                    tp.Account.Name = item.Name;
                    tp.Account.AccountNumber = item.Account;
                    db.Account(tp);
                    TotalInsertInfo.ThirdPartyCount += 1;
                }
                catch (Exception ex)
                {
                    customLog.LogMessages.Add(Environment.NewLine + "Third party account: " + item.Account + " ==> " + ex.Message);
                }
            }
        }

        private void DimensionsInsert(CustomLogger customLog)
        {
            Databases db = new Databases(_Container);
            foreach (MIBEVIO_BoxesDB item in Boxes)
            {
                try
                {
                    Box bx = new Box();
                    bx.BoxItem.ID = item.ID;
                    bx.BoxItem.Length = item.Length;
                    bx.BoxItem.Width = item.Width;
                    bx.BoxItem.Height = item.Height;
                    bx.BoxItem.Weight.Weight = (double)item.Weight;
                    bx.BoxItem.Weight.Units = PriraVik.BusinessObjects.Enums.WeightType.LBS;
                    db.Dimensions(bx);
                    TotalInsertInfo.DimensionCount += 1;
                }
                catch (Exception ex)
                {
                    customLog.LogMessages.Add(Environment.NewLine + "Box: " + item.ID + " ==> " + ex.Message);
                }
            }
        }

        /// <summary>
        /// The log file is created on the first message and appended to afterwards.
        /// </summary>
        private void WriteToLog(List<string> logMessages)
        {
            foreach (string logMessage in logMessages)
            {
                if (!File.Exists(Models.Paths.MIBEVIOMigrationLogPath))
                    File.WriteAllText(Models.Paths.MIBEVIOMigrationLogPath, logMessage);
                else
                    File.AppendAllText(Models.Paths.MIBEVIOMigrationLogPath, logMessage);
            }
        }

        #endregion

        #region Settings Conversions

        /// <summary>
        /// Reads the per-service handling charges: each member of the advanced settings has an
        /// element of its name; the types hold MIBEVIO_HandlingType names.
        /// </summary>
        private void GetAdvancedHandlingSettings(dynamic _config)
        {
            MIBEVIO_AdvancedHandlingSettings _adv = new MIBEVIO_AdvancedHandlingSettings();
            MIBEVIO_ApplicationType _appType = MIBEVIO_ApplicationType.Basic;
            Enum.TryParse(_config.SelectedHandlingType[0].Value, out _appType);
            _adv.SelectedHandlingType = ConvertApplicationType(_appType);
            DynamicXMLParser dx = _config;
            foreach (PropertyInfo p in typeof(MIBEVIO_AdvancedHandlingSettings).GetProperties().Where(k => k.Name != "SelectedHandlingType"))
            {
                string text = dx.Elements(p.Name)[0].Value;
                if (p.PropertyType == typeof(HandlingChargeType))
                {
                    MIBEVIO_HandlingType _handType = MIBEVIO_HandlingType.NONE;
                    Enum.TryParse(text, out _handType);
                    p.SetValue(_adv, ConvertHandlingType(_handType));
                }
                else
                    SetFromText(_adv, p, text);
            }
            objAdvHand = new List<MIBEVIO_AdvancedHandlingSettings>();
            objAdvHand.Add(_adv);
        }

        /// <summary>
        /// Copies one legacy rating batch profile into bs: the legacy enum values through the
        /// BatchConvert methods, every other member from the element of its name where present.
        /// </summary>
        private void GetBatchRateSettings(dynamic dx, MIBEVIO_BatchRateSettings bs, string profileName)
        {
            DynamicXMLParser x = dx;
            Dictionary<string, Action<string>> converted = new Dictionary<string, Action<string>>
            {
                { "DefaultServiceType", v => { MIBEVIOServiceType e; Enum.TryParse(v, out e); BatchConvertServiceType(bs, e); } },
                { "DefaultPackageType", v => { MIBEVIOPackageType e; Enum.TryParse(v, out e); BatchConvertPackageType(bs, e); } },
                { "LTLDefaultPackageType", v => { MIBEVIO_LTLPackagingType e; Enum.TryParse(v, out e); BatchConvertLTLPkgType(bs, e); } },
                { "LTLDefaultpaymenttype", v => { MIBEVIO_LTLPayorRoleType e; Enum.TryParse(v, out e); BatchConvertLTLPayorType(bs, e); } },
                { "DefaultSignatureType", v => { MIBEVIOSignatureType e; Enum.TryParse(v, out e); BatchConvertSignatureType(bs, e); } },
                { "SmartPost_DefaultEndoresement", v => { MIBEVIO_SmartPostEndorsements e; Enum.TryParse(v, out e); BatchConvertSPEndorseType(bs, e); } },
                { "SmartPost_DefaultIndiciaType", v => { MIBEVIO_SmartPostIndiciaType e; Enum.TryParse(v, out e); BatchConvertSPIndiciaType(bs, e); } },
                { "xlsVersion", v => { MIBEVIOExcelVersionType e = MIBEVIOExcelVersionType.Text; Enum.TryParse(v, out e); BatchConvertExcelType(bs, e); } },
            };
            foreach (PropertyInfo p in typeof(MIBEVIO_BatchRateSettings).GetProperties().Where(k => k.CanWrite))
            {
                List<DynamicXMLParser> found = x.Elements(p.Name);
                if (found.Count == 0)
                    continue;
                if (converted.ContainsKey(p.Name))
                    converted[p.Name](found[0].Value);
                else
                    SetFromText(bs, p, found[0].Value);
            }
            // As for tracking and transit profiles, a spreadsheet always has column headers.
            if (bs.ExcelFile)
                bs.ColumnHeaders = true;
            bs.ToolboxBatchProfileName = profileName;
        }

        private HandlingChargeApplicationType ConvertApplicationType(MIBEVIO_ApplicationType appType)
        {
            switch (appType)
            {
                case MIBEVIO_ApplicationType.Basic:
                    return HandlingChargeApplicationType.Basic;
                case MIBEVIO_ApplicationType.Advanced:
                    return HandlingChargeApplicationType.Advanced;
                default:
                    return HandlingChargeApplicationType.None;
            }
        }

        // The package and freight settings take the same mappings as the batch profiles.
        private void ConvertServiceType(MIBEVIO_PackageSettings pkg, MIBEVIOServiceType svcType)
        {
            MIBEVIO_BatchRateSettings bs = new MIBEVIO_BatchRateSettings();
            BatchConvertServiceType(bs, svcType);
            pkg.RatePackage_ServiceType = bs.DefaultServiceType;
        }

        private void ConvertPackageType(MIBEVIO_PackageSettings pkg, MIBEVIOPackageType pkgType)
        {
            MIBEVIO_BatchRateSettings bs = new MIBEVIO_BatchRateSettings();
            BatchConvertPackageType(bs, pkgType);
            pkg.RatePackage_PackageType = bs.DefaultPackageType;
        }

        private void ConvertSignatureType(MIBEVIO_PackageSettings pkg, MIBEVIOSignatureType sigType)
        {
            MIBEVIO_BatchRateSettings bs = new MIBEVIO_BatchRateSettings();
            BatchConvertSignatureType(bs, sigType);
            pkg.RatePackage_SpecialServices_SignatureOptions = bs.DefaultSignatureType;
        }

        private void ConvertSmartPostEndorsementType(MIBEVIO_PackageSettings pkg, MIBEVIO_SmartPostEndorsements endorsement)
        {
            MIBEVIO_BatchRateSettings bs = new MIBEVIO_BatchRateSettings();
            BatchConvertSPEndorseType(bs, endorsement);
            pkg.RateSmartPostEndoresement = bs.SmartPost_DefaultEndoresement;
        }

        private void ConvertLTLPackagingType(MIBEVIO_LTLFreightSettings ltl, MIBEVIO_LTLPackagingType ltlPkgType)
        {
            MIBEVIO_BatchRateSettings bs = new MIBEVIO_BatchRateSettings();
            BatchConvertLTLPkgType(bs, ltlPkgType);
            ltl.RateLTL_BoxType = bs.LTLDefaultPackageType;
        }

        private void ConvertLTLPayorRoleType(MIBEVIO_LTLFreightSettings ltl, MIBEVIO_LTLPayorRoleType payorType)
        {
            MIBEVIO_BatchRateSettings bs = new MIBEVIO_BatchRateSettings();
            BatchConvertLTLPayorType(bs, payorType);
            ltl.RateLTL_PaymentType = bs.LTLDefaultpaymenttype;
        }

        /// <summary>
        /// The legacy payment terms are already the profile's values.
        /// </summary>
        private void ConvertLTLShipmentTermsType(MIBEVIO_LTLFreightSettings ltl, PaymentTypesLTL payTerms)
        {
            ltl.RateLTL_ShipperType = payTerms;
        }

        private void ConvertReturnType(MIBEVIO_PackageSettings pkg, MIBEVIOReturnType returnType)
        {
            switch (returnType)
            {
                case MIBEVIOReturnType.Printed:
                    pkg.RatePackage_SpecialServices_ReturnOptions = ReturnType.Print;
                    break;
                case MIBEVIOReturnType.Email:
                    pkg.RatePackage_SpecialServices_ReturnOptions = ReturnType.EmailLabel;
                    break;
                case MIBEVIOReturnType.CallTag:
                    pkg.RatePackage_SpecialServices_ReturnOptions = ReturnType.ReturnTag;
                    break;
                default:
                    pkg.RatePackage_SpecialServices_ReturnOptions = ReturnType.None;
                    break;
            }
        }

        private void ConvertDropOffType(MIBEVIO_PackageSettings pkg, MIBEVIODropOffType dropOffType)
        {
            switch (dropOffType)
            {
                case MIBEVIODropOffType.Business_Service_Center:
                    pkg.RatePackage_DropOffType = DropOffTypes.BusinessServiceCenter;
                    break;
                case MIBEVIODropOffType.Drop_Box:
                    pkg.RatePackage_DropOffType = DropOffTypes.DropBox;
                    break;
                case MIBEVIODropOffType.Request_Courier:
                    pkg.RatePackage_DropOffType = DropOffTypes.REQUEST_COURIER;
                    break;
                case MIBEVIODropOffType.Station:
                    pkg.RatePackage_DropOffType = DropOffTypes.STATION;
                    break;
                default:
                    pkg.RatePackage_DropOffType = DropOffTypes.RegularPickup;
                    break;
            }
        }

        private void ConvertBrokerType(MIBEVIO_PackageSettings pkg, MIBEVIO_BrokerType brokerType)
        {
            switch (brokerType)
            {
                case MIBEVIO_BrokerType.BROKER_INCLUSIVE:
                    pkg.Rate_BrokerType = BrokerType.Broker_Inclusive;
                    break;
                case MIBEVIO_BrokerType.BROKER_INCLUSIVE_NON_RESIDENT_IMPORTER:
                    pkg.Rate_BrokerType = BrokerType.Broker_Inclusive_Non_Resident_Importer;
                    break;
                case MIBEVIO_BrokerType.BROKER_SELECT:
                    pkg.Rate_BrokerType = BrokerType.Broker_Select;
                    break;
                case MIBEVIO_BrokerType.BROKER_SELECT_NON_RESIDENT_IMPORTER:
                    pkg.Rate_BrokerType = BrokerType.Broker_Select_Non_Resident_Importer;
                    break;
                default:
                    pkg.Rate_BrokerType = BrokerType.None;
                    break;
            }
        }

        #endregion
    }
}
