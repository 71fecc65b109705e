/*
 * Drives a modal popup that migrates address book, article and box data from pipe-separated CSV
 * files in a chosen folder into the application's data providers. Setting ImportPath rebuilds
 * ImportData with one ticked row for each expected file found there. The collection handler hooks
 * each row's SelectionChanged, so IsAnyItemSelected and AccountTypeVisible follow the ticks.
 * ImportCommand checks the selection and account type, opens a status dialog through the event
 * aggregator and runs Import on a BackgroundWorker. Import reads each file through a reader that
 * maps columns by header name via GetDataFromColumn, then inserts or updates records through
 * providers resolved from the Unity container. Per-record errors go to LogEntries, and the
 * completion handler closes the dialog and adds per-file success and failure counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.BusinessItems;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.PreferenceHandlers;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.GUI.PELVAVIO.Import.Localization;
using PriraVik.Desktop.GUI.PELVAVIO.Import.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIOAccountType = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAccountType;
using PELVAVIOAddressTypes = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes;
using Address = PriraVik.BusinessObjects.Address;

namespace PriraVik.Desktop.GUI.PELVAVIO.Import.ViewModels
{
    public partial class MultiselectPopupViewModel : PopupViewModelBase, IMultiselectPopupViewModel
    {

        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Besides being kept, the container is used by Import to resolve a data provider for each
        /// selected file on every run.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private IApplicationCommands _Commands;
        private IDispatcher _Dispatcher;
        /// <summary>
        /// Backing store for ImportData; the constructor creates it and attaches the handler that
        /// keeps row selection and the Import state in step.
        /// </summary>
        private ObservableCollection<ImportFileInfo> _ImportData;
        private ObservableCollection<LogEntry> _LogEntries;
        /// <summary>
        /// Account type stamped onto every imported address. It is preset from the first data row
        /// of AddressBook.csv, and ImportCommand checks it before an address import starts.
        /// </summary>
        private PELVAVIOAccountType _SelectedAccountType;

        /// <summary>
        /// Each command is created on the first read of its property and reused afterwards, so
        /// repeated bindings get the same instance.
        /// </summary>
        private RelayCommand _ImportDataRelayCommand;
        private RelayCommand _CollectionChangedCommand;

        public IApplicationCommands Commands
        {
            get { return _Commands; }
        }

        public IDispatcher Dispatcher
        {
            get { return _Dispatcher; }
        }

        /// <summary>
        /// The base receives the two window titles, the view name and the modal window state. The
        /// handler is attached here, before any row exists, so every row added later is hooked.
        /// </summary>
        public MultiselectPopupViewModel(IMultiselectPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IApplicationCommands commands, IDispatcher dispatcher)
            : base(view, container, "PELVAVIO Express Manager Migration", "PELVAVIO Express Manager Migration", "ImportFilesMultiSelect", PopupWindowState.Modal)
        {
            this._Commands = commands;
            this._Dispatcher = dispatcher;

            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            ImportData = new ObservableCollection<ImportFileInfo>();
            LogEntries = new ObservableCollection<LogEntry>();

            ImportData.CollectionChanged += ImportData_CollectionChanged;
        }

        /// <summary>
        /// Hooks SelectionChanged on added rows and unhooks it on removed and moved rows. Clear
        /// raises Reset, which carries no old items and falls to the default branch. Every action,
        /// Reset included, ends by notifying IsAnyItemSelected.
        /// </summary>
        private void ImportData_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (ImportFileInfo item in e.NewItems)
                    {
                        item.SelectionChanged += NewItem_SelectionChanged;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (ImportFileInfo item in e.OldItems)
                    {
                        item.SelectionChanged -= NewItem_SelectionChanged;
                    }
                    break;
                case NotifyCollectionChangedAction.Move:
                    foreach (ImportFileInfo item in e.OldItems)
                    {
                        item.SelectionChanged -= NewItem_SelectionChanged;
                    }
                    break;
                default:
                    break;
            }
            // The Import button follows the rows ticked.
            OnPropertyChanged("IsAnyItemSelected");
        }

        /// <summary>
        /// Each tick or untick renotifies IsAnyItemSelected, and only the address book row also
        /// drives AccountTypeVisible. Example: unticking Addresses hides the account type choice,
        /// while unticking Boxes changes only the Import state.
        /// </summary>
        private void NewItem_SelectionChanged(object sender, EventArgs e)
        {
            ImportFileInfo ifi = (ImportFileInfo)sender;
            if (ifi.ImportProvider == ImportType.AddressBook)
            {
                AccountTypeVisible = ifi.IsSelected;
            }
            OnPropertyChanged("IsAnyItemSelected");
        }

        private bool _AccountTypeVisible = false;
        /// <summary>
        /// Raises a change notification on every set, even when the value is unchanged.
        /// </summary>
        public bool AccountTypeVisible
        {
            get { return _AccountTypeVisible; }
            set 
            { 
                _AccountTypeVisible = value;
                OnPropertyChanged("AccountTypeVisible");
            }
        }

        private void ImportData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
           }
        }

		/// <summary>
		/// Assigning a new collection notifies the view, but the CollectionChanged handler stays on
		/// the collection the constructor created.
		/// </summary>
		public ObservableCollection<ImportFileInfo> ImportData
		{
            get { return _ImportData; }
            set 
            { 
                _ImportData = value;
                OnPropertyChanged("ImportData");
            }
		}

		public ObservableCollection<LogEntry> LogEntries
		{
            get { return _LogEntries; }
            set 
            { 
                _LogEntries = value;
                OnPropertyChanged("LogEntries");
            }
		}

        /// <summary>
        /// Built anew on each read from every PELVAVIOAccountType value except NONE, in the order
        /// Enum.GetValues returns them. NONE therefore can never be picked in the view.
        /// </summary>
        public List<PELVAVIOAccountType> AllowedAccountTypes
        {
            get
            {
                List<PELVAVIOAccountType> result = new List<PELVAVIOAccountType>();
                foreach (PELVAVIOAccountType accountType in Enum.GetValues(typeof(PELVAVIOAccountType)))
                {
                    if (accountType == PELVAVIOAccountType.NONE)
                    {
                        continue;
                    }
                    result.Add(accountType);
                }
                return result;
            }
        }

        /// <summary>
        /// The setter stores any value, NONE included. The check that one of the two supported
        /// types is chosen happens only in ImportCommand.
        /// </summary>
        public PELVAVIOAccountType SelectedAccountType
        {
            get { return _SelectedAccountType; }
            set 
            { 
                _SelectedAccountType = value;
                OnPropertyChanged("SelectedAccountType");
            }
        }

        /// <summary>
        /// Returns a new array of the ticked rows on every read; an empty ImportData gives an empty
        /// array.
        /// </summary>
        internal ImportFileInfo[] SelectedData
        {
            get
            {
                var objects = (ImportData.Cast<ImportFileInfo>());
				return objects.Where(i => i.IsSelected).ToArray();                
            }
        }

        /// <summary>
        /// Computed from SelectedData on each read. The private setter ignores its value and only
        /// raises the notification, and the handlers above raise it directly.
        /// </summary>
        public bool IsAnyItemSelected
        {
            get
            {
                return SelectedData.Length > 0;
            }
            private set
            {
                OnPropertyChanged("IsAnyItemSelected");
            }
       }


        public string WindowHeaderTitle
        {
            get { return "PELVAVIO Express Manager Migration"; }
        }


        private string _ImportPath = "";
        /// <summary>
        /// Every set rescans the folder, even when the path is unchanged. This rebuilds ImportData
        /// with new row objects, so the ticks and counters of the previous rows are discarded.
        /// </summary>
        public string ImportPath
        {
            get { return _ImportPath; }
            set
            {
                _ImportPath = value;
                OnPropertyChanged("ImportPath");
                UpdateImportDataFilePaths();
            }
        }

        /// <summary>
        /// Rebuilds the row list from three fixed file names in ImportPath and adds a ticked row
        /// only for each file that exists. IsSelected is set in the initializer, before the row is
        /// added and hooked, so building the list raises no NewItem_SelectionChanged. Example: a
        /// folder holding only Articles.csv and Packages.csv yields Articles and Boxes rows, hides
        /// the account type choice and leaves SelectedAccountType as it was.
        /// </summary>
        private void UpdateImportDataFilePaths()
        {
            // Clearing first drops the rows from any earlier path. With an empty ImportPath,
            // Path.Combine returns the bare file name, so the files are looked up relative to the
            // working directory.
            ImportData.Clear();
            string addressBook = Path.Combine(ImportPath, "AddressBook.csv");
            bool fileExists = File.Exists(addressBook);
            if (fileExists)
            {
                ImportData.Add(new ImportFileInfo() { Name = "Addresses", FullPath = addressBook, IsSelected = fileExists, FileExists = fileExists, ImportProvider = ImportType.AddressBook });
                // Only the header and first data row are read here. A read or parse error leaves
                // SelectedAccountType unchanged, and so does an account type other than the two
                // handled below.
                Exception exc;
                PELVAVIOAddressItem address = GetFirstAddressItemFromFile(addressBook, out exc);
                if (address != null && exc == null)
                {
                    switch (address.AccountType)
                    {
                        case PELVAVIOAccountType.ExpressInternationalGL:
                            SelectedAccountType = PELVAVIOAccountType.ExpressInternationalGL;
                            break;
                        case PELVAVIOAccountType.UK_National:
                            SelectedAccountType = PELVAVIOAccountType.UK_National;
                            break;
                        default:
                            break;
                    }
                }
                // The choice is shown whenever the address book exists, whether or not its first
                // row could be read.
                AccountTypeVisible = true;
            }
            else
            {
                AccountTypeVisible = false;
            }

            string articles = Path.Combine(ImportPath, "Articles.csv");
            fileExists = File.Exists(articles);
            if (fileExists)
            {
                ImportData.Add(new ImportFileInfo() { Name = "Articles", FullPath = articles, IsSelected = fileExists, FileExists = fileExists, ImportProvider = ImportType.Articles });
            }

            string packages = Path.Combine(ImportPath, "Packages.csv");
            fileExists = File.Exists(packages);
            if (fileExists)
            {
                ImportData.Add(new ImportFileInfo() { Name = "Boxes", FullPath = packages, IsSelected = fileExists, FileExists = fileExists, ImportProvider = ImportType.Boxes });
            }

            // An empty list at this point means none of the three files was found.
            if (ImportData.Count == 0)
            {
                Commands.DisplayMessage(Resources.ImportError, Resources.NoFilesToImport);
            }
        }

        /// <summary>
        /// Runs on the BackgroundWorker thread started by ImportCommand. It works through the
        /// selected rows in order and counts each row's outcomes in SuccessfulImports and
        /// FailedImports. Log lines are posted with Dispatcher.BeginInvoke because LogEntries feeds
        /// the view and is changed on the UI thread. A failure on one record is logged and the loop
        /// goes on to the next record.
        /// </summary>
        private void Import(ImportFileInfo[] importObjects)
        {
            Exception exception = null;
            Exception readException = null;
            // One stopwatch is reused for every address insert, and its timings go only to debug
            // output.
            var sw = new Stopwatch();
            foreach (ImportFileInfo import in importObjects)
            {
                switch (import.ImportProvider)
                {
                    case ImportType.AddressBook:
                        {
                            // Providers are resolved from the container for each file. The address
                            // provider is flagged as importing before its first insert.
                            var addressesProvider = _Container.Resolve<ITNTAddressesProvider>();
                            addressesProvider.Importing = true;

                            // The out exception is overwritten by each file read, so it is
                            // checked below the switch, once this file has been imported.
                            var addressItems = GetAddressItemsFromFile(import.FullPath, out exception);
                            foreach (var addressItem in addressItems)
                            {
                                try
                                {
                                    sw.Restart();
                                    addressesProvider.Insert(addressItem, null, null);
                                    import.SuccessfulImports++;
                                    sw.Stop();
                                    Debug.WriteLine(sw.Elapsed.TotalSeconds);
                                }
                                catch (Exception exc)
                                {
                                    Exception ex = exc;
                                    import.FailedImports++;
                                    // The lambda runs later on the UI thread and reads the item
                                    // and exception captured from this iteration.
                                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        LogEntries.Add(new LogEntry(string.Format("{0} - {1} : {2}", Resources.ErrorImportingAddress, addressItem.Address.Contact, ex.Message)));
                                    }), null);
                                }
                            }
                        }
                        break;
                    case ImportType.Articles:
                        {
                            // Articles are matched to stored ones by Code with a case-sensitive
                            // comparison. A match is updated; any other article is inserted.
                            var articlesProvider = _Container.Resolve<ITNTArticlesProvider>();
                            var articles = GetArticleItemsFromFile(import.FullPath, out exception);
                            foreach (var article in articles)
                            {
                                // The article list is requested from the provider once for each
                                // file row, before that row is inserted or updated.
                                var existing = articlesProvider.Get(null, null, true).Where(a => a.Code == article.Code).FirstOrDefault();
                                if (existing == null)
                                {
                                    try
                                    {
                                        articlesProvider.Insert(article, null, null);
                                        import.SuccessfulImports++;
                                    }
                                    catch (Exception exc)
                                    {
                                        Exception ex = exc;
                                        import.FailedImports++;
                                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                        {
                                            LogEntries.Add(new LogEntry(string.Format("{0} - {1} : {2}", Resources.ErrorImportingArticle, article.Description, ex.Message)));
                                        }), null);
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // Each listed field is overwritten from the parsed
                                        // article. Fields the reader does not fill carry the
                                        // values a new PELVAVIOArticle starts with. The stored
                                        // article's Code and Enabled are left alone.
                                        existing.CertificateOfOrigin = article.CertificateOfOrigin;
                                        existing.CustomsValue = article.CustomsValue;
                                        existing.Description = article.Description;
                                        existing.EMRN = article.EMRN;
                                        existing.ExportDeclaration = article.ExportDeclaration;
                                        existing.ExportLicense = article.ExportLicense;
                                        existing.HarmonizedCode = article.HarmonizedCode;
                                        existing.InvoiceDescription1 = article.InvoiceDescription1;
                                        existing.InvoiceDescription2 = article.InvoiceDescription2;
                                        existing.InvoiceDescription3 = article.InvoiceDescription3;
                                        existing.ItemValue = article.ItemValue;
                                        existing.ItemWeight = article.ItemWeight;
                                        existing.OptionType = article.OptionType;
                                        existing.OriginCountryCode = article.OriginCountryCode;
                                        existing.PackingGroup = article.PackingGroup;
                                        existing.Quantity = article.Quantity;
                                        existing.TMRN = article.TMRN;
                                        existing.TotalWeight = article.TotalWeight;
                                        existing.UNNumber = article.UNNumber;
                                        articlesProvider.Update(existing);
                                        import.SuccessfulImports++;
                                    }
                                    catch (Exception exc)
                                    {
                                        Exception ex = exc;
                                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                        {
                                            LogEntries.Add(new LogEntry(string.Format("{0} - {1} : {2}", Resources.ErrorUpdatingArticle, article.Description, ex.Message)));
                                        }), null);
                                    }
                                }
                            }
                        }
                        break;
                    case ImportType.Boxes:
                        {
                            // Unlike articles, the stored boxes are fetched once per file, before
                            // the loop. Boxes inserted by this loop are not added to that list.
                            var boxesProvider = _Container.Resolve<IBoxProvider>();

                            var boxItems = GetBoxItemsFromFile(import.FullPath, out exception);
                            var existingBoxItems = boxesProvider.Get(null, null, true);

                            foreach (var boxItem in boxItems)
                            {
                                // Boxes are matched on ID, which the reader fills from
                                // DescriptionTX, ignoring case; Code is not compared. Example: a
                                // stored box "Small" matches a file row described as "SMALL",
                                // whatever its package code.
                                var existing = existingBoxItems.Where(b => b.ID.ToUpper() == boxItem.ID.ToUpper()).FirstOrDefault();
                                if (existing == null)
                                {
                                    try
                                    {
                                        boxesProvider.Insert(boxItem, null, null);
                                        import.SuccessfulImports++;
                                    }
                                    catch (Exception exc)
                                    {
                                        Exception ex = exc;
                                        import.FailedImports++;
                                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                        {
                                            LogEntries.Add(new LogEntry(string.Format("{0} - {1} : {2}", Resources.ErrorImportingBox, boxItem.ToString(), ex.Message)));
                                        }), null);
                                    }
                                }
                                else
                                {
                                    // Dimensions, units, volume, weight and declared value are
                                    // copied onto the stored box, while its ID and Code stay as
                                    // stored.
                                    existing.DeclaredValue = boxItem.DeclaredValue;
                                    existing.Height = boxItem.Height;
                                    existing.Length = boxItem.Length;
                                    existing.Units = boxItem.Units;
                                    existing.Volume = boxItem.Volume;
                                    existing.Weight = boxItem.Weight;
                                    existing.Width = boxItem.Width;
                                    try
                                    {
                                        boxesProvider.Update(existing);
                                        import.SuccessfulImports++;
                                    }
                                    catch (Exception exc)
                                    {
                                        Exception ex = exc;
                                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                        {
                                            LogEntries.Add(new LogEntry(string.Format("{0} - {1} : {2}", Resources.ErrorUpdatingBox, boxItem.ToString(), ex.Message)));
                                        }), null);
                                    }
                                }
                            }
                        }
                        break;
                    // Each template row is logged before its insert is started with InsertAsync,
                    // which is not awaited. This branch changes neither counter.
                    case ImportType.Templates:
                        {
                            var templatesProvider = _Container.Resolve<ITNTTemplatesProvider>();
                            var templateItems = GetTemplateItemsFromFile(import.FullPath, out exception);
                            foreach (var templateItem in templateItems)
                            {
                                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    LogEntries.Add(new LogEntry(string.Format("{0} - {1}", Resources.ImportingTemplate, templateItem.Name)));
                                }), null);
                                templatesProvider.InsertAsync(templateItem);
                            }
                        }
                        break;
                    default:
                        break;
                }
                // Each file read records its last row error in exception; it is kept for the
                // caller so it is logged once every file has been imported.
                if (exception != null)
                {
                    readException = exception;
                }
            }
            // Only the last recorded error survives. If both Addresses and Boxes report one, the
            // Boxes error is thrown after every file has run, and ImportCommand's DoWork catches
            // it for the completion handler.
            if (readException != null)
            {
                throw readException;
            }
        }

        /// <summary>
        /// Reads Packages.csv in the layout all the readers share: the first line is a header of
        /// pipe-separated column names, and each distinct data line after it is looked up by header
        /// name. Exact duplicate lines are dropped by Distinct. A later row whose PackageCodeTX
        /// matches an earlier kept box is skipped without an error. Row errors do not stop the
        /// loop, and exception holds the last one.
        /// </summary>
        private BoxItem[] GetBoxItemsFromFile(string fullPath, out Exception exception)
        {
            exception = null;
            // The pattern is an escaped pipe, so each line is split on every literal '|'. Quotes
            // do not protect a pipe inside a value.
            Regex csvParser = new Regex("\\|");
            List<BoxItem> result = new List<BoxItem>();
            // ReadAllLines and the header read sit outside any try. A missing file, or an empty
            // one with no lines[0], throws out of the method instead of being returned through
            // exception.
            string[] lines = File.ReadAllLines(fullPath);

            string[] header = csvParser.Split(lines[0]);
            // Example: a file of 4 lines gives 3 data lines, copied from index 1 onward.
            string[] dataLines = new string[lines.Length - 1];
            Array.Copy(lines, 1, dataLines, 0, dataLines.Length);
            string[] dataLinesDistinct = dataLines.Distinct().ToArray();

            foreach (string dataLine in dataLinesDistinct)
            {
                string[] cols = csvParser.Split(dataLine);
                // A short row only records an error here and is still parsed. A header column past
                // the row's end can then make GetDataFromColumn throw, and the catch below records
                // that error instead.
                if (cols.Length < 6)
                {
                    exception = new Exception(Resources.BoxItemsImportLine);
                }
                BoxItem boxItem = new BoxItem();
                try
                {
                    string packageCode = GetDataFromColumn("PackageCodeTX", header, cols);
                    var exists = result.Where(a => a.Code == packageCode).FirstOrDefault();
                    if (exists != null)
                    {
                    }
                    else
                    {
                        boxItem.ID = GetDataFromColumn("DescriptionTX", header, cols);
                        boxItem.Code = packageCode;
                        // int.Parse and double.Parse use the current culture, so a value such as
                        // "1,5" is read according to the machine's settings. A value that fails to
                        // parse drops the whole row.
                        boxItem.Height = int.Parse(GetDataFromColumn("HeightNR", header, cols));
                        boxItem.Length = int.Parse(GetDataFromColumn("LengthNR", header, cols));
                        boxItem.Width = int.Parse(GetDataFromColumn("WidthNR", header, cols));
                        // Units are fixed whatever the file holds: centimetres for dimensions,
                        // cubic centimetres for volume and kilograms for weight.
                        boxItem.Units = DimensionMeasurementType.CM;
                        boxItem.Volume = new Volume();
                        boxItem.Volume.Amount = double.Parse(GetDataFromColumn("VolumeNR", header, cols));
                        boxItem.Volume.Units = VolumeType.CM3;
                        boxItem.Weight = new Weights();
                        boxItem.Weight.Units = PriraVik.BusinessObjects.Enums.WeightType.Kg;
                        boxItem.Weight.Weight = double.Parse(GetDataFromColumn("WeightNR", header, cols));

                        result.Add(boxItem);
                    }
                }
                catch (Exception exc)
                {
                    exception = exc;
                }
            }

            return result.ToArray();
        }


        /// <summary>
        /// Uses the same layout and duplicate handling as GetBoxItemsFromFile, keyed on
        /// ArticleCodeTX. Unlike that reader, a file that cannot be read returns an empty array
        /// with the error in exception rather than throwing.
        /// </summary>
        private PELVAVIOArticle[] GetArticleItemsFromFile(string fullPath, out Exception exception)
        {
            exception = null;
            Regex csvParser = new Regex("\\|");
            List<PELVAVIOArticle> result = new List<PELVAVIOArticle>();
            string[] lines;
            try
            {
                lines = File.ReadAllLines(fullPath);
            }
            catch (Exception exc)
            {
                exception = exc;
                return result.ToArray();
            }

            // An empty but readable file still throws here, since lines[0] does not exist.
            string[] header = csvParser.Split(lines[0]);
            string[] dataLines = new string[lines.Length - 1];
            Array.Copy(lines, 1, dataLines, 0, dataLines.Length);
            string[] dataLinesDistinct = dataLines.Distinct().ToArray();

            foreach (string dataLine in dataLinesDistinct)
            {
                string[] cols = csvParser.Split(dataLine);
                if (cols.Length < 6)
                {
                    exception = new Exception(Resources.ArticlesImportLine);
                }
                PELVAVIOArticle article = new PELVAVIOArticle();
                try
                {
                    string articleCode = GetDataFromColumn("ArticleCodeTX", header, cols);
                    // A repeated code keeps the first row's article. The continue skips the rest
                    // of the row without recording an error.
                    var exists = result.Where(a=>a.Code == articleCode).FirstOrDefault();
                    if (exists != null)
                    {
                        continue;
                    }
                    article.Code = articleCode;
                    article.Description = GetDataFromColumn("DescriptionTX", header, cols);
                    // Every imported article is enabled, and only the license number of the export
                    // license comes from the file.
                    article.Enabled = true;
                    article.ExportLicense = new ExportLicense();
                    article.ExportLicense.LicenseNumber = GetDataFromColumn("ExportLicenseTX", header, cols);
                    article.HarmonizedCode = GetDataFromColumn("TariffCodeTX", header, cols);
                    article.InvoiceDescription1 = GetDataFromColumn("InvoiceDescription1TX", header, cols);
                    article.InvoiceDescription2 = GetDataFromColumn("InvoiceDescription2TX", header, cols);
                    article.InvoiceDescription3 = GetDataFromColumn("InvoiceDescription3TX", header, cols);
                    article.ItemValue = new PELVAVIOMoney();
                    // ValueNR is parsed as decimal and WeightNR as double, both with the current
                    // culture.
                    article.ItemValue.Amount = decimal.Parse(GetDataFromColumn("ValueNR", header, cols));
                    article.ItemWeight = double.Parse(GetDataFromColumn("WeightNR", header, cols));
                    article.OriginCountryCode = GetDataFromColumn("CountryOfOriginTX", header, cols);
                    article.PackingGroup = GetDataFromColumn("PackingGroupTX", header, cols);
                    article.UNNumber = GetDataFromColumn("UNNumberTX", header, cols);

                    result.Add(article);
                }
                catch (Exception exc)
                {
                    exception = exc;
                }
            }

            return result.ToArray();
        }


        /// <summary>
        /// Reads only the header and first data row of the address book to learn that row's account
        /// type, which UpdateImportDataFilePaths uses to preset SelectedAccountType. Returns null
        /// when the file has fewer than two lines. After any other error, the partly filled item is
        /// still returned with exception set, and the caller then ignores it.
        /// </summary>
        private PELVAVIOAddressItem GetFirstAddressItemFromFile(string fullPath, out Exception exception)
        {
            exception = null;
            PELVAVIOAddressItem result = new PELVAVIOAddressItem();
            StreamReader sr = null;
            Regex csvParser = new Regex("\\|");

            try
            {
                sr = new StreamReader(fullPath);
                List<string> headerLine = new List<string>();
                string line;
                int i = 0;
                // The loop stops after two lines, so a large file is not read in full.
                while ((line = sr.ReadLine()) != null)
                {
                    headerLine.Add(line);
                    i++;
                    if (i == 2)
                    {
                        break;
                    }
                }
                sr.Close();

                string[] lines = headerLine.ToArray();
                if (lines.Length < 2)
                {
                    return null;
                }
                string[] header = csvParser.Split(lines[0]);

                string[] dataLines = new string[lines.Length - 1];
                Array.Copy(lines, 1, dataLines, 0, dataLines.Length);

                // With a single data line Distinct changes nothing, and that first data line is
                // the one parsed.
                string[] dataLinesDistinct = dataLines.Distinct().ToArray();

                string dataLine = dataLinesDistinct[0];
                string[] cols = csvParser.Split(dataLine);
                if (cols.Length < 6)
                {
                    exception = new Exception(Resources.AddressBookImportLine);
                }

                int nadID = int.Parse(GetDataFromColumn("NadID", header, cols));
                string addressID = GetDataFromColumn("ShortName", header, cols);
                string contactName = GetDataFromColumn("ContactName", header, cols);

                result.DatabaseID = nadID;
                result.ID = addressID;
                result.AccountNumber = GetDataFromColumn("AccountNumber", header, cols);

                string addressType = GetDataFromColumn("AddressTypeDescription", header, cols);
                if (string.Compare(addressType, "Sender", true) == 0)
                {
                    result.AddressType = PELVAVIOAddressTypes.Sender;
                }
                else if (string.Compare(addressType, "Receiver", true) == 0)
                {
                    result.AddressType = PELVAVIOAddressTypes.Receiver;
                }
                else if (string.Compare(addressType, "Pickup", true) == 0)
                {
                    result.AddressType = PELVAVIOAddressTypes.Pickup;
                }
                else if (string.Compare(addressType, "Delivery", true) == 0)
                {
                    result.AddressType = PELVAVIOAddressTypes.Delivery;
                }
                else
                {
                    result.AddressType = PELVAVIOAddressTypes.NONE;
                }

                string accountType = GetDataFromColumn("AccountType", header, cols);
                // Two account names are recognised, compared ignoring case. Anything else gives
                // NONE, which leaves the caller's preset untouched.
                if (string.Compare(accountType, "PELVAVIOExpressInternationalGL", true) == 0)
                {
                    result.AccountType = PELVAVIOAccountType.ExpressInternationalGL;
                }
                else if (string.Compare(accountType, "TNTUKNationalGL", true) == 0)
                {
                    result.AccountType = PELVAVIOAccountType.UK_National;
                }
                else
                {
                    result.AccountType = PELVAVIOAccountType.NONE;
                }

                result.Address = new Address();
                result.Address.Address1 = GetDataFromColumn("Address1", header, cols);
                result.Address.Address2 = GetDataFromColumn("Address2", header, cols);
                result.Address.City = GetDataFromColumn("Town", header, cols);
                result.Address.Company = GetDataFromColumn("CompanyName", header, cols);
                result.Address.Country = GetDataFromColumn("LocatedCountry", header, cols);
                result.Address.PostalCode = GetDataFromColumn("Postcode", header, cols);
                result.Address.State = GetDataFromColumn("County", header, cols);

                result.Email = new EmailAddress();
                result.Email.Address = GetDataFromColumn("Email", header, cols);

                // A non-empty ContactEmail replaces Email; otherwise the Email column stands.
                string contactEmail = GetDataFromColumn("ContactEmail", header, cols);
                if (!string.IsNullOrEmpty(contactEmail))
                {
                    result.Email.Address = contactEmail;
                }

                // When there is no contact name, the company name becomes the contact.
                if (!string.IsNullOrEmpty(contactName))
                {
                    result.Address.Contact = contactName;
                }
                else
                {
                    result.Address.Contact = result.Address.Company;
                }

                // Phone numbers are chosen in this order: contact dial code plus contact
                // telephone, else contact telephone alone, else DialCode and Telephone in the same
                // way. Example: ContactDialCode "+44" with an empty ContactTelephone gives "+44 ".
                // That is not empty, so the general fields are not consulted.
                string contactDialCode = GetDataFromColumn("ContactDialCode", header, cols);
                string contactTelephone = GetDataFromColumn("ContactTelephone", header, cols);
                if (contactDialCode.Length > 0)
                {
                    result.PhoneNumber.PhoneNumber = contactDialCode + " " + contactTelephone;
                }
                else if (contactTelephone.Length > 0)
                {
                    result.PhoneNumber.PhoneNumber = contactTelephone;
                }
                if (result.PhoneNumber.PhoneNumber.Length == 0)
                {
                    string dialCode = GetDataFromColumn("DialCode", header, cols);
                    // Telephone is stored first so it stands when DialCode is empty; a non-empty
                    // dial code then prefixes it.
                    string telephone = result.PhoneNumber.PhoneNumber = GetDataFromColumn("Telephone", header, cols);
                    if (dialCode.Length > 0)
                    {
                        result.PhoneNumber.PhoneNumber = dialCode + " " + telephone;
                    }
                    else if (telephone.Length > 0)
                    {
                        result.PhoneNumber.PhoneNumber = telephone;
                    }
                }


                // TaxID is taken from the first column by position, not by header name, with its
                // quotes removed.
                result.TaxID = cols[0].Replace("\"", "").Trim();
            }
            catch (Exception exc)
            {
                exception = exc;
            }
            finally
            {
                // sr may already be closed by the read above. Closing it again here covers the
                // paths where an exception skipped that call, and any error from doing so is
                // ignored.
                if (sr != null)
                {
                    try
                    {
                        sr.Close();
                    }
                    catch
                    {
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the whole address book into items ready for insert: one item for each distinct
        /// ShortName, or for each ShortName and contact when several contacts share a ShortName.
        /// Row errors are recorded in exception and the loop goes on. A missing or empty file
        /// throws out of the method.
        /// </summary>
        private PELVAVIOAddressItem[] GetAddressItemsFromFile(string fullPath, out Exception exception)
        {
            exception = null;
            Regex csvParser = new Regex("\\|");
            List<PELVAVIOAddressItem> result = new List<PELVAVIOAddressItem>();
            string[] lines = File.ReadAllLines(fullPath);

            string[] header = csvParser.Split(lines[0]);
            string[] dataLines = new string[lines.Length - 1];
            Array.Copy(lines, 1, dataLines, 0, dataLines.Length);

            string[] dataLinesDistinct = dataLines.Distinct().ToArray();
            // Holds the IDs already taken in this file, renamed ones included. This list, not
            // result, decides whether a row is new.
            List<string> addressIDs = new List<string>();

            foreach (string dataLine in dataLinesDistinct)
            {
                string[] cols = csvParser.Split(dataLine);
                if (cols.Length < 6)
                {
                    exception = new Exception(Resources.AddressBookImportLine);
                }
                PELVAVIOAddressItem addr = new PELVAVIOAddressItem();
                try
                {
                    int nadID = int.Parse(GetDataFromColumn("NadID", header, cols));
                    string addressID = GetDataFromColumn("ShortName", header, cols);
                    string contactName = GetDataFromColumn("ContactName", header, cols);
                    // Example: rows "ACME"/"Ann" then "ACME"/"Bob". The second row renames the
                    // first item to "ACME_Ann" and becomes "ACME_Bob", which the branch below
                    // then records as a new ID.
                    if (addressIDs.Contains(addressID) && contactName.Length > 0)
                    {
                        // The earlier item is renamed with its own Contact, which is the company
                        // name when its row had no ContactName. Example: a first ACME row for
                        // "Acme Ltd" with no contact becomes "ACME_Acme Ltd".
                        PELVAVIOAddressItem ai = result.Where(a => a.ID == addressID).FirstOrDefault();
                        if (ai != null)
                        {
                            // The renamed ID of the earlier item is recorded too, so a later row
                            // for the same contact counts as a repeat.
                            ai.ID = addressID + "_" + ai.Address.Contact;
                            addressIDs.Add(ai.ID);
                        }
                        // Only rows with a contact name reach this line. A repeated ShortName with
                        // no contact keeps the plain ID and is judged below by ContactPrefered.
                        addressID = addressID + "_" + contactName;
                    }

                    // A repeated ID is kept only when ContactPrefered is "1": the earlier item
                    // with that ID is removed and this row takes its place. Example: ACME/Ann
                    // followed by ACME/Ann with ContactPrefered 1 leaves one item, ACME_Ann, built
                    // from the second row. With any other value the second row is skipped.
                    if (!addressIDs.Contains(addressID))
                    {
                        // The ID is recorded before the rest of the row is parsed. A row that then
                        // fails to parse still blocks later non-preferred rows with the same ID.
                        addressIDs.Add(addressID);
                    }
                    else
                    {
                        string isPreferred = GetDataFromColumn("ContactPrefered", header, cols);
                        if (isPreferred == "1")
                        {
                            PELVAVIOAddressItem ai = result.Where(a => a.ID == addressID).FirstOrDefault();
                            if (ai != null)
                            {
                                result.Remove(ai);
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }

                    addr.DatabaseID = nadID;
                    addr.ID = addressID;
                    addr.AccountNumber = GetDataFromColumn("AccountNumber", header, cols);

                    string addressType = GetDataFromColumn("AddressTypeDescription", header, cols);
                    if (string.Compare(addressType, "Sender", true) == 0)
                    {
                        addr.AddressType = PELVAVIOAddressTypes.Sender;
                    }
                    else if (string.Compare(addressType, "Receiver", true) == 0)
                    {
                        addr.AddressType = PELVAVIOAddressTypes.Receiver;
                    }
                    else if (string.Compare(addressType, "Pickup", true) == 0)
                    {
                        addr.AddressType = PELVAVIOAddressTypes.Pickup;
                    }
                    else if (string.Compare(addressType, "Delivery", true) == 0)
                    {
                        addr.AddressType = PELVAVIOAddressTypes.Delivery;
                    }
                    else
                    {
                        addr.AddressType = PELVAVIOAddressTypes.NONE;
                    }

                    // ImportCommand refuses an address import until this is one of the two
                    // supported types. The file's AccountType column is not read here.
                    addr.AccountType = this.SelectedAccountType;

                    addr.Address = new Address();
                    addr.Address.Address1 = GetDataFromColumn("Address1", header, cols);
                    addr.Address.Address2 = GetDataFromColumn("Address2", header, cols);
                    addr.Address.City = GetDataFromColumn("Town", header, cols);
                    addr.Address.Company = GetDataFromColumn("CompanyName", header, cols);
                    addr.Address.Country = GetDataFromColumn("LocatedCountry", header, cols);
                    addr.Address.PostalCode = GetDataFromColumn("Postcode", header, cols);
                    addr.Address.State = GetDataFromColumn("County", header, cols);

                    addr.Email = new EmailAddress();
                    addr.Email.Address = GetDataFromColumn("Email", header, cols);

                    string contactEmail = GetDataFromColumn("ContactEmail", header, cols);
                    if (!string.IsNullOrEmpty(contactEmail))
                    {
                        addr.Email.Address = contactEmail;
                    }

                    if (!string.IsNullOrEmpty(contactName))
                    {
                        addr.Address.Contact = contactName;
                    }
                    else
                    {
                        addr.Address.Contact = addr.Address.Company;
                    }

                    // Follows the same phone number order as GetFirstAddressItemFromFile, falling
                    // back to DialCode and Telephone only when the contact fields give an empty
                    // string.
                    string contactDialCode = GetDataFromColumn("ContactDialCode", header, cols);
                    string contactTelephone = GetDataFromColumn("ContactTelephone", header, cols);
                    if (contactDialCode.Length > 0)
                    {
                        addr.PhoneNumber.PhoneNumber = contactDialCode + " " + contactTelephone;
                    }
                    else if (contactTelephone.Length > 0)
                    {
                        addr.PhoneNumber.PhoneNumber = contactTelephone;
                    }
                    if (addr.PhoneNumber.PhoneNumber.Length == 0)
                    {
                        string dialCode = GetDataFromColumn("DialCode", header, cols);
                        string telephone = addr.PhoneNumber.PhoneNumber = GetDataFromColumn("Telephone", header, cols);
                        if (dialCode.Length > 0)
                        {
                            addr.PhoneNumber.PhoneNumber = dialCode + " " + telephone;
                        }
                        else if (telephone.Length > 0)
                        {
                            addr.PhoneNumber.PhoneNumber = telephone;
                        }
                    }

                    // In this reader, TaxID comes from the VAT column by name.
                    addr.TaxID = GetDataFromColumn("VAT", header, cols);

                    result.Add(addr);
                }
                catch (Exception exc)
                {
                    exception = exc;
                }
            }

            return result.ToArray();
        }


        /// <summary>
        /// Finds the first header cell equal to columnName, ignoring case, and returns the row
        /// value at that index with all double quotes removed and the ends trimmed. Header cells
        /// are compared as they stand, so a quoted or padded header name does not match. Example:
        /// header [NadID, ShortName] and row [" 12 ", ACME] give "12" for NadID. An unknown column
        /// throws with DidNotFindColumn, and a row shorter than the header throws
        /// IndexOutOfRangeException.
        /// </summary>
        private string GetDataFromColumn(string columnName, string[] headerColumns, string[] rowData)
        {
            for (int i = 0; i < headerColumns.Length; i++)
            {
                if (string.Compare(headerColumns[i], columnName, true) == 0)
                {
                    return rowData[i].Replace("\"", "").Trim();
                }
            }
            throw new Exception(string.Format("{0} '{1}'", Resources.DidNotFindColumn, columnName));
        }

        /// <summary>
        /// Its CanExecute always returns true, so all checks happen when the command runs. The
        /// command validates the choices, opens a status dialog keyed by a new GUID and runs Import
        /// on a BackgroundWorker. When the worker finishes, it closes the dialog with the same GUID
        /// and writes a summary.
        /// </summary>
        public ICommand ImportCommand
        {
            get
            {
                return _ImportDataRelayCommand ?? (_ImportDataRelayCommand = new RelayCommand((param =>
                {
                    // Reads the ticks straight from ImportData, with the same filter SelectedData
                    // applies.
                    var selectedImports = ImportData.Where(i => i.IsSelected).ToArray();
                    if (selectedImports.Length == 0)
                    {
                        Commands.DisplayMessage("", Resources.SelectItemsToImport);
                        return;
                    }
                    if (selectedImports.Where(a => a.ImportProvider == ImportType.AddressBook).Any())
                    {
                        // Any selected address book needs one of the two supported account types,
                        // since each imported address takes SelectedAccountType.
                        if (SelectedAccountType != PELVAVIOAccountType.ExpressInternationalGL && SelectedAccountType != PELVAVIOAccountType.UK_National)
                        {
                            Commands.DisplayMessage("", Resources.SelectAccountType);
                            return;
                        }
                    }
                    // Clearing runs here on the UI thread before the worker starts, so the log
                    // lines the worker queues land in the emptied list.
                    LogEntries.Clear();

                    // Shared by the two handlers: DoWork sets it on the worker thread, and the
                    // completion handler reads it after DoWork has finished.
                    Exception exception = null;
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.WorkerReportsProgress = true;
                    worker.WorkerSupportsCancellation = true;
                    string processID = Guid.NewGuid().ToString();
                    OpenStatusEvent statusEvent = new OpenStatusEvent
                    {
                        AllowCancel = false,
                        JobGUID = processID,
                        Message = Resources.ImportingData,
                        Title = ""
                    };
                    this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusEvent);

                    worker.DoWork +=
                        delegate(object s, DoWorkEventArgs args)
                        {
                            try
                            {
                                // Exceptions escaping Import are kept for the completion
                                // handler, which always runs and closes the status dialog.
                                Import(selectedImports);
                            }
                            catch (Exception ex)
                            {
                                exception = ex;
                            }
                        };
                    worker.RunWorkerCompleted +=
                        delegate(object s, RunWorkerCompletedEventArgs args)
                        {
                            // Publishing StatusDialogCanceled with the job GUID closes the dialog
                            // opened above, whether or not the import failed.
                            this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                            if (exception != null)
                            {
                                string method = MethodBase.GetCurrentMethod().Name;
                                this._Logger.Log(method + Environment.NewLine + exception.Message, "PELVAVIO Express Manager Migration", Priority.None, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
                                // This entry is queued with BeginInvoke, while the summary lines
                                // below are added directly, so the error appears after the
                                // summary.
                                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    LogEntries.Add(new LogEntry(exception.Message));
                                }), null);
                            }
                            // The completion handler runs on the thread that started the worker,
                            // the UI thread here, so these Adds change LogEntries directly. An
                            // empty entry separates the log from the per-file totals, for example
                            // "Addresses: Success-40 Failed-2".
                            LogEntries.Add(new LogEntry());
                            foreach (var import in selectedImports)
                            {
                                LogEntries.Add(new LogEntry(string.Format("{0}: Success-{1} Failed-{2}", import.Name, import.SuccessfulImports.ToString(), import.FailedImports.ToString())));
                            }
                            // The completion message is shown even when an error was logged.
                            Commands.DisplayMessage(Resources.Import, Resources.ImportComplete);
                        };

                    worker.RunWorkerAsync();
                    return;

                }), param => true));
            }
        }  

        /// <summary>
        /// Receives the view's list of selected items and looks only at the first. If that row is
        /// ticked but its file does not exist, the matching ImportData row, found by FullPath, is
        /// unticked and an error naming the path is shown. A null or empty list does nothing.
        /// </summary>
        public ICommand CollectionChangedCommand
        {
            get
            {
                return _CollectionChangedCommand ?? (_CollectionChangedCommand = new RelayCommand((param =>
                {
                    if (param != null)
                    {
                        IList selected = (IList)param;
                        if (selected.Count == 0)
                        {
                            return;
                        }
                        ImportFileInfo info = (ImportFileInfo)selected[0];
                        if (info.IsSelected && !info.FileExists)
                        {

                            ImportFileInfo firstItem = ImportData.Where(i=>i.FullPath == info.FullPath).FirstOrDefault();
                            if (firstItem != null)
                            {
                                firstItem.IsSelected = false;
                            }
                            Commands.DisplayMessage(Resources.Error, string.Format("{0}: {1}", Resources.ImportFileNotFound, firstItem.FullPath));
                        }
                    }
                }), param => true));
            }
        }  


    }
}
