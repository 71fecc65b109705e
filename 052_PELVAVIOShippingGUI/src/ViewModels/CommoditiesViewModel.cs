/*
 * Edits the list of articles for one package in a popup and hands the result back to the shipping
 * screen. SetPackage fills Articles from a package. The user fills the form fields, and AddArticle
 * validates the article built from them, runs integration hooks before and after, appends it and
 * resets the form, while the edit command pulls a row back into the form. Save publishes
 * UpdatePackageCommodityEvent carrying ShipScreenUniqueID, PackageID and the collection, then
 * closes the popup; Cancel closes without publishing. Setting Quantity, Weight or UnitValue
 * recomputes the line totals and the footer text summed over Articles, and a catalog of stored
 * articles loaded in the background is filtered by QuickSearch and copied into the form when one
 * is chosen.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Languages.Resources;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects.PELVAVIO;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.GUI.Views;
using System.Collections.ObjectModel;
using System.Windows;
using System.Text.RegularExpressions;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Integration;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// Popup view model holding one form of article fields plus the Articles collection; the
    /// constructor must finish LoadCombos before Clear because Clear reads PackingGroups[0] and the
    /// country list.
    /// </summary>
    public class CommoditiesViewModel : PopupViewModelBase, ICommoditiesViewModel, IDisposable
    {
        #region Private Variables

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private ITNTShipmentValidation _ShipmentValidation;
        private IApplicationCommands _Commands;
        private PELVAVIO.Shipping.BusinessObjects.IProfileSettingsService _ProfileService;
        private IIntegrationHelper _LinkIntegration;
        /// <summary>
        /// Identifies which shipping screen receives the UpdatePackageCommodityEvent published by
        /// Save; callers set it through the public property before Save runs.
        /// </summary>
        private string _ShipScreenUniqueID;
        private bool _CustomsControlled;
        private CommodityDocuments _ShipmentContentType;
        private bool _FocusDescription;
        /// <summary>
        /// Target package of the payload published by Save; SetPackage writes it directly and
        /// Cancel resets it to an empty string.
        /// </summary>
        private string _PackageID;
        private int _PackageIndex;
        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _ClearCommand;
        private RelayCommand _AddCommand;
        private RelayCommand _DeleteCommand;
        private RelayCommand _EditCommand;
        private bool _Haz;
        private string _Code;
        private Country _Country;
        private string _Description;
        private Nullable<int> _Quantity;
        private Nullable<decimal> _UnitValue;
        private Nullable<Double> _Weight;
        private WeightType _WeightType;
        private string _HarmonizedCode;
        private string _PackingGroup;
        private string _UNNumber;
        private string _ExportLicense;
        private Nullable<DateTime> _ExportExpireDate;
        private List<Country> _Countries;
        private List<string> _PackingGroups;
        private Nullable<double> _TotalWeight;
        private Nullable<decimal> _TotalCustomsValue;
        private List<CountryCurrency> _CurrencyTypes;
        private CountryCurrency _Currency;
        private string _TotalWeightAndValueString;
        private string _InvoiceDescription1;
        private string _InvoiceDescription2;
        private string _InvoiceDescription3;
        private List<CertificateOfOrigin> _CertificateOfOriginTypes;
        private CertificateOfOrigin _CertificateOfOrigin;
        private string _CertificateOfOriginNumber;
        private List<BusinessObjects.ExportDeclaration> _ExportDeclarationTypes;
        private BusinessObjects.ExportDeclaration _ExportDeclaration;
        private string _ExportDeclarationNumber;
        private List<MRN> _TDocMRNTypes;
        private MRN _TDocMRN;
        private string _TDocMRNNumber;
        private string _EMRN;
        private string _ExportDeclarationCity;
        private string _TDocCity;
        private Nullable<DateTime> _ExportDeclarationDate;
        private Nullable<DateTime> _TDocDate;
        /// <summary>
        /// Rows already added for the package; the footer totals are summed over this collection,
        /// and it is null after Cancel or Dispose until SetPackage assigns a new one.
        /// </summary>
        private ObservableCollection<PELVAVIOArticle> _Articles;
        private PELVAVIOArticle _SelectedArticle;
        /// <summary>
        /// Filtered catalog list shown to the user, rebuilt by UpdateDisplayed on every QuickSearch
        /// change.
        /// </summary>
        private List<PELVAVIOArticle> _Artcilez;
        /// <summary>
        /// Full article catalog from the articles provider, filled in the background by
        /// LoadArticleIDs; it starts as an empty list so searches before the load finishes match
        /// nothing.
        /// </summary>
        private List<PELVAVIOArticle> _ArticlesDB;
        private string _QuickSearch;
        private string _ArticleCode;
        private string _ArticleDescripton;

        #endregion 

        public string ShipScreenUniqueID { get { return _ShipScreenUniqueID; } set { _ShipScreenUniqueID = value; OnPropertyChanged("ShipScreenUniqueID"); } }
        public bool CustomsControlled { get { return _CustomsControlled; } set { _CustomsControlled = value; OnPropertyChanged("CustomsControlled"); } }
        public CommodityDocuments ShipmentContentType { get { return _ShipmentContentType; } set { _ShipmentContentType = value; OnPropertyChanged("ShipmentContentType"); } }
        public bool FocusDescription { get { return _FocusDescription; } set { _FocusDescription = value; OnPropertyChanged("FocusDescription"); } }


        public string PackageID { get { return _PackageID; } private set { _PackageID = value; OnPropertyChanged("PackageID"); } }
        /// <summary>
        /// Also raises DocumentDescription because that heading is derived from the index.
        /// </summary>
        public int PackageIndex { get { return _PackageIndex; } set { _PackageIndex = value; OnPropertyChanged("PackageIndex"); OnPropertyChanged("DocumentDescription");  } }
                                                                          
        /// <summary>
        /// Heading for the documents section: a negative index gives the plain label, otherwise the
        /// label gets a 1-based number, so PackageIndex 0 shows the label followed by " # 1".
        /// </summary>
        public string DocumentDescription
        {
            get
            {
                if (PackageIndex < 0) return Resources.Customs_Documents_for_Article;
                else
                        return Resources.Customs_Documents_for_Article  + " # " + (PackageIndex + 1).ToString();
            }
        }

        /// <summary>
        /// Writes to the injected logger under the "PELVAVIO Shipping" category, defaulting to
        /// medium priority and an error trace type; it does nothing when no logger was supplied.
        /// </summary>
        void Log(string message, Priority priority = Priority.Medium, TraceEventType trace = TraceEventType.Error, int logNumber = 0)
        {
            if (_Logger != null)
            {
                _Logger.Log(message, "PELVAVIO Shipping", priority, logNumber, trace);
            }
        }


        /// <summary>
        /// Loads a package into the popup: each of its articles is added through CloneObject into a
        /// new Articles collection, and Save later publishes that collection rather than
        /// p.Articles. PackageID and PackageIndex are written to their fields directly, so no
        /// change notification is raised for them or for DocumentDescription here. When p.Articles
        /// is null the collection stays empty and the footer text is left as it was.
        /// </summary>
        public void SetPackage(GUIPackage p)
        {
            _PackageID = p.UniqueID;
            _PackageIndex = p.Index;
            this.Articles = new ObservableCollection<PELVAVIOArticle>();
            if(p.Articles != null)
            {
                foreach(PELVAVIOArticle t in p.Articles) { this.Articles.Add(t.CloneObject()); }
                SetTotalWeightAndValueString(); // so it shows if other commodities on the ship screen
            }
        }


        /// <summary>
        /// Drops the package link and empties and releases the Articles collection; any later
        /// setter that refreshes the footer needs SetPackage to assign a new collection first.
        /// </summary>
        public void Dispose()
        {
            _PackageID = null;
            if(_Articles != null)_Articles.Clear();
            _Articles = null;
        }


        /// <summary>
        /// Resolves the profile settings and integration services from the container, then runs
        /// setup in a fixed order: Articles is created before Clear because the Quantity, Weight
        /// and UnitValue setters iterate it, LoadArticleIDs starts the background catalog load, and
        /// LoadCombos fills the choice lists and countries that Clear reads. A failure in
        /// LoadCountryList is rethrown, so construction fails when no country provider is
        /// available.
        /// </summary>
        public CommoditiesViewModel(
            ICommoditiesView view,
            IEventAggregator eventaggregator,
            IUnityContainer container ,
            ILogger logger,
            IUserSecurityPermissions securityRegistry,
            ITNTShipmentValidation shipmentValidation,
            IApplicationCommands commands) :
            base(view, container, "Add Articles", "PELVAVIO Shipping", "AddArticles", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _Commands = commands;
            _ShipmentValidation = shipmentValidation;
            _ProfileService = _Container.Resolve<PELVAVIO.Shipping.BusinessObjects.IProfileSettingsService>();
            PackageIndex = 0;
            Caption = Resources.EditArticles;

            Articles = new ObservableCollection<PELVAVIOArticle>();
            PackageID = "";

            CurrencyTypes = new List<CountryCurrency>();


            _LinkIntegration = _Container.Resolve<IIntegrationHelper>();

            LoadArticleIDs();

            LoadCombos(); // comboboxes data source
            Clear(); // display defaults

        }



        /// <summary>
        /// Resets the form to its defaults: empty texts, NONE document types, the first packing
        /// group and the locale's country. Order matters: setting Quantity, Weight or UnitValue to
        /// null makes the recalculation set TotalWeight or TotalCustomsValue to 0, so each total is
        /// nulled only after its inputs to leave it empty. Clearing QuickSearch also restores the
        /// full catalog list, and setting SelectedArticle to null copies nothing into the form.
        /// </summary>
        private void Clear()
        {
            // Keeps an existing currency selection; only a missing one is replaced by a blank
            // CountryCurrency.
            if (this.Currency == null) Currency = new PriraVik.BusinessObjects.PELVAVIO.CountryCurrency();

            QuickSearch = "";
            SelectedArticle = null;
            Quantity = null;
            Weight = null;
            TotalWeight = null;
            UnitValue = null;
            TotalCustomsValue = null;
            HarmonizedCode = "";
            // SetCountryCode selects the locale's country, falling back to a blank Country when
            // the code is not in Countries.
            SetCountryCode(); UNNumber = "";
            // PackingGroups must already be filled by LoadCombos, or this indexer throws.
            PackingGroup = PackingGroups[0];

            InvoiceDescription1 = "";
            InvoiceDescription2 = "";
            InvoiceDescription3 = "";

            CertificateOfOrigin = CertificateOfOrigin.NONE;
            CertificateOfOriginNumber = "";
            ExportDeclaration = PELVAVIO.Shipping.BusinessObjects.ExportDeclaration.NONE;
            ExportDeclarationNumber = "";
            TDocMRN = PELVAVIO.Shipping.BusinessObjects.MRN.NONE;
            TDocMRNNumber = "";
            EMRN = "";

            ExportLicense = "";

            ExportDeclarationCity = "";
            ExportDeclarationDate = null;
            ExportDeclarationNumber = "";

            TDocCity = "";
            TDocDate = null;
            TDocMRNNumber = "";
            Code = "";
            Description = "";
        }

        /// <summary>
        /// Sends the edited article list to the shipping screen identified by ShipScreenUniqueID;
        /// ToList hands over a new List holding the current articles, so later adds or removals on
        /// the ObservableCollection do not alter the payload. The form is then reset and the popup
        /// closed, while Articles itself is kept until SetPackage or Cancel replaces it.
        /// </summary>
        private void Save()
        {
            _EventAggregator.GetEvent<UpdatePackageCommodityEvent>().Publish(new UpdatePackageCommodityPayload() { ShippingViewUniqueID = ShipScreenUniqueID, PackageUniqueID = PackageID, Articles = Articles.ToList() });
            Clear();
            WindowState = PopupWindowState.Closed;
        }

        /// <summary>
        /// Closes without publishing, so edits made since SetPackage are discarded; Articles
        /// becomes null, and SetPackage has to run before the footer is refreshed again.
        /// </summary>
        private void Cancel()
        {
            PackageID = "";
            Articles = null;
            WindowState = PopupWindowState.Closed;
        }

        /// <summary>
        /// Each command is created on first access and reused afterwards, and its CanExecute always
        /// returns true.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        param =>
                        {
                            this.Save();
                        }, param => true);
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Closes the popup through Cancel without publishing anything.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        param =>
                        {
                            this.Cancel();
                        }, param => true);
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Resets only the form fields; rows already in Articles stay.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                        param =>
                        {
                            this.Clear();
                        }, param => true);
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Runs AddArticle, which leaves the form untouched when validation or the integration hook
        /// rejects the article.
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(
                        param =>
                        {
                            this.AddArticle();
                        }, param => true);
                }
                return _AddCommand;
            }
        }

        /// <summary>
        /// Expects the view's DataGrid as parameter and removes the row at its SelectedIndex from
        /// Articles, so the grid's row order must match the collection's order. Any other
        /// parameter, or no selection (index -1), does nothing, and the footer text is not
        /// refreshed by this removal.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null && param is System.Windows.Controls.DataGrid)
                            {
                                System.Windows.Controls.DataGrid d = (System.Windows.Controls.DataGrid)param;
                                if (d.SelectedIndex >= 0) Articles.RemoveAt(d.SelectedIndex);
                            }
                        }, param => true);
                }
                return _DeleteCommand;
            }
        }

        /// <summary>
        /// Builds a new PELVAVIOArticle from the form on every read, so two reads give two separate
        /// instances; writing it copies an article back into the form.
        /// </summary>
        private PELVAVIOArticle Article
        {
            get
            {
                PELVAVIOArticle a = new PELVAVIOArticle();

                a.CertificateOfOrigin = new CertificateOfOriginDocument()
                {
                    Number = CertificateOfOriginNumber ?? "",
                    CertificateOfOrigin = CertificateOfOrigin
                };

                // The article's customs value is TotalCustomsValue, which the form computes as
                // Quantity times UnitValue, not the unit price; its currency is set only together
                // with an amount.
                if (TotalCustomsValue.HasValue)
                {
                    a.CustomsValue.Amount = TotalCustomsValue.Value;
                    a.CustomsValue.Currency = Currency;
                }

                a.ExportDeclaration = new ExportDeclarationDocument()
                {
                    CityName = ExportDeclarationCity ?? "",
                    Date = ExportDeclarationDate,
                    Number = ExportDeclarationNumber ?? "",
                    DeclarationType = ExportDeclaration
                };

                a.TMRN = new MRNDocument()
                {
                    CityName = TDocCity ?? "",
                    Date = TDocDate,
                    Number = TDocMRNNumber,
                    TRN_MRN = TDocMRN
                };

                a.Description = Description ?? "";
                a.Code = Code ?? "";
                a.EMRN = EMRN ?? "";

                a.ExportLicense.LicenseNumber = ExportLicense ?? "";

                a.HarmonizedCode = HarmonizedCode ?? "";

                a.InvoiceDescription1 = InvoiceDescription1 ?? "";
                a.InvoiceDescription2 = InvoiceDescription2 ?? "";
                a.InvoiceDescription3 = InvoiceDescription3 ?? "";

                // Unit value, weight, quantity and total weight are copied only when entered;
                // otherwise the article keeps whatever its constructor set.
                if (UnitValue.HasValue) a.ItemValue.Amount = UnitValue.Value;
                if (Weight.HasValue) a.ItemWeight = Weight.Value;
                // The placeholder country has an empty Code, so choosing it stores an empty origin
                // code.
                if (Country != null) a.OriginCountryCode = Country.Code ?? "";
                a.PackingGroup = PackingGroup;
                if (Quantity.HasValue) a.Quantity = Quantity.Value;
                if (TotalWeight.HasValue) a.TotalWeight = TotalWeight.Value;
                a.UNNumber = UNNumber;

                a.Enabled = true;

                return a;
            }
            // Null resets the whole form through Clear. Otherwise fields are copied over without
            // clearing first, so a numeric value that is 0 on the article, or a null document,
            // leaves the form's previous value in place; Currency is not touched.
            set
            {
                if (value == null)
                {
                    Clear();
                }
                else
                {

                    if (value.CertificateOfOrigin != null)
                    {
                        CertificateOfOriginNumber = value.CertificateOfOrigin.Number;
                        CertificateOfOrigin = value.CertificateOfOrigin.CertificateOfOrigin;
                    }

                    Code = value.Code ?? "";
                    Description = value.Description ?? "";

                    // Setter order decides the final totals: UnitValue and then Quantity, set
                    // further down, recompute TotalCustomsValue from Quantity times UnitValue and
                    // overwrite this stored amount. For an article with Quantity 3, ItemValue 2.50
                    // and CustomsValue 10 the form ends with TotalCustomsValue 7.50, whereas
                    // TotalWeight is written last and keeps the stored value.
                    if (value.CustomsValue != null && value.CustomsValue.Amount > 0)
                    {
                        TotalCustomsValue = value.CustomsValue.Amount;
                    }

                    if (value.ExportDeclaration != null)
                    {
                        ExportDeclarationCity = value.ExportDeclaration.CityName ?? "";
                        ExportDeclarationDate = value.ExportDeclaration.Date;
                        // Numbers pass through the filtering setters, so a stored number whose
                        // last character is not a digit is ignored and the previous form value
                        // stays.
                        ExportDeclarationNumber = value.ExportDeclaration.Number;
                        ExportDeclaration = value.ExportDeclaration.DeclarationType;
                    }

                    if (value.TMRN != null)
                    {
                        TDocCity = value.TMRN.CityName ?? "";
                        TDocDate = value.TMRN.Date;
                        TDocMRNNumber = value.TMRN.Number;
                        TDocMRN = value.TMRN.TRN_MRN;
                    }

                    EMRN = value.EMRN ?? "";
                    HarmonizedCode = value.HarmonizedCode ?? "";

                    InvoiceDescription1 = value.InvoiceDescription1 ?? "";
                    InvoiceDescription2 = value.InvoiceDescription2 ?? "";
                    InvoiceDescription3 = value.InvoiceDescription3 ?? "";

                    if(value.ExportLicense != null)
                    {
                        ExportLicense = value.ExportLicense.LicenseNumber ?? "";
                    }

                    UNNumber = value.UNNumber ?? "";

                    if(value.ItemValue != null && value.ItemValue.Amount > 0)UnitValue = value.ItemValue.Amount;
                    if(value.ItemWeight > 0)Weight = value.ItemWeight;

                    if(!string.IsNullOrEmpty(value.OriginCountryCode))
                    {
                        // FirstOrDefault gives null for a code missing from Countries, which
                        // leaves no country selected.
                        Country var = Countries.FirstOrDefault(pk => pk.Code == value.OriginCountryCode);
                        Country = var;
                    }

                    PackingGroup = value.PackingGroup;
                    if(value.Quantity > 0)Quantity = value.Quantity;
                    if(value.TotalWeight > 0)TotalWeight = value.TotalWeight;

                }
            }
        }

        /// <summary>
        /// Loads the given article into the form and asks the view to focus the description field;
        /// a null argument does nothing.
        /// </summary>
        private void EditArticle(PELVAVIOArticle ar)
        {
            if (ar != null)
            {
                Article = ar;
                FocusDescription = true;

            }
        }

        /// <summary>
        /// Takes the selected row out of Articles and loads a clone of it into the form, so the row
        /// is missing from the list until the user adds it again through AddCommand; saving before
        /// that publishes the list without it. A missing or non-DataGrid parameter, or no
        /// selection, does nothing.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    _EditCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null && param is System.Windows.Controls.DataGrid)
                            {
                                System.Windows.Controls.DataGrid d = (System.Windows.Controls.DataGrid)param;
                                if (d.SelectedIndex < 0) return;
                                PELVAVIOArticle art = Articles[d.SelectedIndex];
                                Articles.Remove(art);
                                EditArticle(art.CloneObject());
                            }
                        }, param => true);
                }
                return _EditCommand;
            }
        }

        /// <summary>
        /// Flag passed to the shipment validation together with the content type and the customs
        /// flag.
        /// </summary>
        public bool Haz { get { return _Haz; } set { _Haz = value; OnPropertyChanged("Haz"); } }
        /// <summary>
        /// Validates the article built from the form; any message of type Error shows the formatted
        /// messages and keeps the form as it is, while messages of other types alone do not block.
        /// Otherwise the before-add integration hook may veto the add, which is logged; on approval
        /// the article is appended, the after-add hook runs and the form is reset. Article is read
        /// for each of these steps, so the hooks and the collection each receive their own
        /// instance, and exceptions are logged at the highest priority rather than rethrown.
        /// </summary>
        private void AddArticle()
        {
            try
            {
                ValidationResponse Response = _ShipmentValidation.Validate(Article, ShipmentContentType , CustomsControlled,
                                                        Haz);

              
                if (Response != null && Response.Messages != null && Response.Messages.Count(k => k.Type == MessageType.Error) > 0)
                {              
                    _Commands.DisplayMessage(Resources.Error, Response.FormattedMessages);
                }
                else
                {

                    bool proceed = _LinkIntegration.FireBeforeEvent( Article, "PELVAVIO_BEFORE_ADD_ARTCILE_SCREEN");

                    if (!proceed)
                    {
                        Log("ADD ARTICLE canceled by integration");
                        return;
                    }

                    Articles.Add(Article);

                    _LinkIntegration.FireAfterEvent( Article, "PELVAVIO_AFTER_ADD_ARTICLE_SCREEN");

                    Clear();
                }

            }
            catch(Exception ex)
            {
                string name = MethodBase.GetCurrentMethod().Name;
                _Logger.Log(name + Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.Highest, 0, TraceEventType.Error);
            }
        }



        /// <summary>
        /// Country choices sorted by Code, with a placeholder entry of empty Code at index 0.
        /// </summary>
        public List<Country> Countries { get { return _Countries; } set { _Countries = value; OnPropertyChanged("Countries"); } }
        public Nullable<DateTime> ExportExpireDate { get { return _ExportExpireDate; } set { _ExportExpireDate = value; OnPropertyChanged("ExportExpireDate"); } }
        public string ExportLicense { get { return _ExportLicense; } set { _ExportLicense = value; OnPropertyChanged("ExportLicense"); } }
        public string UNNumber { get { return _UNNumber; } set { _UNNumber = value; OnPropertyChanged("UNNumber"); } }
        public List<string> PackingGroups { get { return _PackingGroups; } set { _PackingGroups = value; OnPropertyChanged("PackingGroups"); } }
        public string PackingGroup { get { return _PackingGroup; } set { _PackingGroup = value; OnPropertyChanged("PackingGroup"); } }
        public string HarmonizedCode { get { return _HarmonizedCode; } set { _HarmonizedCode = value; OnPropertyChanged("HarmonizedCode"); } }
        public WeightType WeightType { get { return _WeightType; } set { _WeightType = value; OnPropertyChanged("WeightType"); } }
        public Nullable<Double> Weight
        {
            get
            {
                return _Weight;
            }
            set
            {
                _Weight = value;
                OnPropertyChanged("Weight");
                //calc total weight when wegith changes
                CalcTotalWeight();
            }
        }

        public Nullable<double> TotalWeight { get { return _TotalWeight; } set { _TotalWeight = value; OnPropertyChanged("TotalWeight"); } }

        /// <summary>
        /// Sets TotalWeight to Quantity times Weight rounded to three decimals, e.g. 3 × 0.3337 =
        /// 1.0011 becomes 1.001; if either is null or not positive the comparisons are false and
        /// the total becomes 0 rather than null. It then refreshes the footer text, which sums
        /// Articles and does not include this form total.
        /// </summary>
        private void CalcTotalWeight()
        {
            if (Quantity > 0 && Weight > 0)
            {
                TotalWeight = Math.Round((double)Quantity.Value * Weight.Value, 3);
            }
            else
            {
                TotalWeight = 0;
            }

            SetTotalWeightAndValueString();
        }

        /// <summary>
        /// Each change recomputes the customs line total with the current Quantity.
        /// </summary>
        public Nullable<decimal> UnitValue
        {
            get
            {
                return _UnitValue;
            }
            set
            {
                _UnitValue = value;
                OnPropertyChanged("UnitValue");
                CalcTotalCustomsValue();
            }
        }

        public Nullable<decimal> TotalCustomsValue { get { return _TotalCustomsValue; } set { _TotalCustomsValue = value; OnPropertyChanged("TotalCustomsValue"); } }

        /// <summary>
        /// Sets TotalCustomsValue to Quantity times UnitValue rounded to two decimals, e.g. 3 ×
        /// 0.333 = 0.999 becomes 1.00; a null or non-positive input gives 0, not null.
        /// </summary>
        private void CalcTotalCustomsValue()
        {
            if( Quantity > 0 &&  UnitValue >0)
            {
                TotalCustomsValue = Math.Round((decimal)Quantity.Value * UnitValue.Value, 2);
            }
            else
            {
                TotalCustomsValue = (decimal)0;
            }
            SetTotalWeightAndValueString();
        }

        public List<CountryCurrency> CurrencyTypes { get { return _CurrencyTypes; } set { _CurrencyTypes = value; OnPropertyChanged("CurrencyTypes"); } }

        /// <summary>
        /// A change rebuilds the footer so it shows the new currency abbreviation.
        /// </summary>
        public CountryCurrency Currency
        {
            get
            {
                return _Currency;
            }
            set
            {
                _Currency = value; OnPropertyChanged("Currency");
                this.SetTotalWeightAndValueString();
            }
        }

        /// <summary>
        /// Builds the footer text from the rows in Articles only, summing their TotalWeight and
        /// CustomsValue.Amount; for rows with weights 1.5 and 2 and customs values 10.00 and 5.50
        /// it reads the total-weight label, 3.5 Kg, a dash, then the customs label, 15.50 and the
        /// currency abbreviation. The unit is always written as Kg whatever WeightType holds, and
        /// Articles must not be null here.
        /// </summary>
        private void SetTotalWeightAndValueString()
        {
            double tw = 0;
            decimal ct;
           ct = 0;

            foreach (PELVAVIOArticle art in Articles)
            {
                tw += art.TotalWeight;
                ct += art.CustomsValue.Amount;
            }


            string first = Resources.TotalWeight +" " + tw.ToString() + " Kg";

            // A missing currency is replaced through the property, whose setter calls this method
            // once more; the nested call finds the currency set and finishes before this one
            // continues.
            if (this.Currency == null) this.Currency = new CountryCurrency();
            ;
            string second = Resources.Total_Customs_Value  + " " + ct.ToString() + " " + this.Currency.CurrencyAbbrev;

            this.TotalWeightAndValueString = first + " - " + second;
        }

        public string TotalWeightAndValueString { get { return _TotalWeightAndValueString; } set { _TotalWeightAndValueString = value; OnPropertyChanged("TotalWeightAndValueString"); } }

        /// <summary>
        /// A change recomputes both line totals, weight first, each refreshing the footer.
        /// </summary>
        public Nullable<int> Quantity
        {
            get
            {
                return _Quantity;
            }
            set
            {
                _Quantity = value;
                OnPropertyChanged("Quantity");
                CalcTotalWeight();
                CalcTotalCustomsValue();
            }
        }
        public string Description { get { return _Description; } set { _Description = value; OnPropertyChanged("Description"); } }
        public Country Country { get { return _Country; } set { _Country = value; OnPropertyChanged("Country"); } }
        public string Code { get { return _Code; } set { _Code = value; OnPropertyChanged("Code"); } }
        public string InvoiceDescription1 { get { return _InvoiceDescription1; } set { _InvoiceDescription1 = value; OnPropertyChanged("InvoiceDescription1"); } }
        public string InvoiceDescription2 { get { return _InvoiceDescription2; } set { _InvoiceDescription2 = value; OnPropertyChanged("InvoiceDescription2"); } }
        public string InvoiceDescription3 { get { return _InvoiceDescription3; } set { _InvoiceDescription3 = value; OnPropertyChanged("InvoiceDescription3"); } }


        public List<CertificateOfOrigin> CertificateOfOriginTypes { get { return _CertificateOfOriginTypes; } set { _CertificateOfOriginTypes = value; OnPropertyChanged("CertificatesOfOriginTypes"); } }

        public CertificateOfOrigin CertificateOfOrigin { get { return _CertificateOfOrigin; } set { _CertificateOfOrigin = value; OnPropertyChanged("CertificateOfOrigin"); } }

        /// <summary>
        /// Accepts a value only when it is empty (stored as "") or its last character is a digit;
        /// otherwise the change is dropped without notification, so entering "12" then "12A" leaves
        /// "12". Only the last character is checked, so a whole value such as "A1" is accepted.
        /// </summary>
        public string CertificateOfOriginNumber
        {
            get
            {
                return _CertificateOfOriginNumber;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    _CertificateOfOriginNumber = "";
                    OnPropertyChanged("CertificateOfOriginNumber");
                }
                else  if (value.Length > 0 && NumericOnly(value.Substring(value.Length - 1, 1)))
                {
                    _CertificateOfOriginNumber = value;
                    OnPropertyChanged("CertificateOfOriginNumber");
                }
            }
        }

        public List<PELVAVIO.Shipping.BusinessObjects.ExportDeclaration> ExportDeclarationTypes { get { return _ExportDeclarationTypes; } set { _ExportDeclarationTypes = value; OnPropertyChanged("ExportDeclarationTypes"); } }
        public PELVAVIO.Shipping.BusinessObjects.ExportDeclaration ExportDeclaration { get { return _ExportDeclaration; } set { _ExportDeclaration = value; OnPropertyChanged("ExportDeclaration"); } }
        /// <summary>
        /// Same last-character digit filter as CertificateOfOriginNumber, with empty input stored
        /// as an empty string.
        /// </summary>
        public string ExportDeclarationNumber
        {
            get
            {
                return _ExportDeclarationNumber;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    _ExportDeclarationNumber = "";
                    OnPropertyChanged("ExportDeclarationNumber");
                }
                else if (value.Length > 0 && NumericOnly(value.Substring(value.Length - 1, 1)))
                {
                    _ExportDeclarationNumber = value;
                    OnPropertyChanged("ExportDeclarationNumber");
                }
            }
        }

        public List<MRN> TDocMRNTypes { get { return _TDocMRNTypes; } set { _TDocMRNTypes = value; OnPropertyChanged("TDocMRNTypes"); } }
        public MRN TDocMRN { get { return _TDocMRN; } set { _TDocMRN = value; OnPropertyChanged("TDocMRN"); } }
        /// <summary>
        /// Filtered the same way: empty becomes "", and a value is kept only if its last character
        /// is a digit.
        /// </summary>
        public string TDocMRNNumber
        {
            get
            {
                return _TDocMRNNumber;
            }
            set
            {
                if(String.IsNullOrEmpty(value))
                {
                    _TDocMRNNumber = "";
                    OnPropertyChanged("TDocMRNNumber");
                }
                else if (value.Length > 0 && NumericOnly(value.Substring(value.Length - 1, 1)))
                {
                    _TDocMRNNumber = value;
                    OnPropertyChanged("TDocMRNNumber");
                }
            }
        }
        /// <summary>
        /// Same digit filter, except empty input is stored as given, so null stays null rather than
        /// becoming ""; the Article getter turns null into "".
        /// </summary>
        public string EMRN
        {
            get
            {
                return _EMRN;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    _EMRN = value;
                    OnPropertyChanged("EMRN");
                }
                else if (value.Length > 0 && NumericOnly(value.Substring(value.Length - 1, 1)))
                {
                    _EMRN = value;
                    OnPropertyChanged("EMRN");
                }
            }
        }

        public string ExportDeclarationCity { get { return _ExportDeclarationCity; } set { _ExportDeclarationCity = value; OnPropertyChanged("ExportDeclarationCity"); } }
        public string TDocCity { get { return _TDocCity; } set { _TDocCity = value; OnPropertyChanged("TDocCity"); } }
        public Nullable<DateTime> ExportDeclarationDate { get { return _ExportDeclarationDate; } set { _ExportDeclarationDate = value; OnPropertyChanged("ExportDeclarationDate"); } }
        public Nullable<DateTime> TDocDate { get { return _TDocDate; } set { _TDocDate = value; OnPropertyChanged("TDocDate"); } }

        /// <summary>
        /// Fills each choice list and selects its first entry (NONE or [None]), then loads the
        /// countries; it must run before Clear, which reads PackingGroups[0] and selects a country.
        /// </summary>
        private void LoadCombos()
        {
            ExportDeclarationTypes = new List<PELVAVIO.Shipping.BusinessObjects.ExportDeclaration>();
            ExportDeclarationTypes.Add(PELVAVIO.Shipping.BusinessObjects.ExportDeclaration.NONE);
            ExportDeclarationTypes.Add(PELVAVIO.Shipping.BusinessObjects.ExportDeclaration.T1);
            ExportDeclarationTypes.Add(PELVAVIO.Shipping.BusinessObjects.ExportDeclaration.T2);
            ExportDeclarationTypes.Add(PELVAVIO.Shipping.BusinessObjects.ExportDeclaration.T3);
            ExportDeclaration = PELVAVIO.Shipping.BusinessObjects.ExportDeclaration.NONE;

            CertificateOfOriginTypes = new List<CertificateOfOrigin>();
            CertificateOfOriginTypes.Add(CertificateOfOrigin.NONE);
            CertificateOfOriginTypes.Add(CertificateOfOrigin.EUR1);
            CertificateOfOriginTypes.Add(CertificateOfOrigin.A);
            CertificateOfOriginTypes.Add(CertificateOfOrigin.Form_B);
            CertificateOfOriginTypes.Add(CertificateOfOrigin.Form_P);
            CertificateOfOriginTypes.Add(CertificateOfOrigin.Form_T);
            CertificateOfOriginTypes.Add(CertificateOfOrigin.Generalised_System_of_Preference);
            CertificateOfOriginTypes.Add(CertificateOfOrigin.MSA);
            CertificateOfOriginTypes.Add(CertificateOfOrigin.Other_Country_Specific_Declaration);
            CertificateOfOrigin = CertificateOfOrigin.NONE;

            TDocMRNTypes = new List<MRN>();
            TDocMRNTypes.Add(MRN.NONE);
            TDocMRNTypes.Add(MRN.MRN);
            TDocMRNTypes.Add(MRN.TRN);
            TDocMRNTypes.Add(MRN.ITN);
            TDocMRN = MRN.NONE;

            PackingGroups = new List<string>();
            PackingGroups.Add("[None]");
            PackingGroups.Add("I");
            PackingGroups.Add("II");
            PackingGroups.Add("III");
            PackingGroup = PackingGroups[0];

            LoadCountryList();

        }

        /// <summary>
        /// Selects the country whose Code equals the argument; Single throws when there is no
        /// match, more than one, or no list yet, and any such failure selects a new blank Country
        /// that is not an entry of Countries.
        /// </summary>
        public void SetCountry(string code)
        {
            try
            {
                Country = _Countries.Single(k => k.Code == code);
            }
            catch(Exception)
            {
                Country = new Country();
            }
        }


        /// <summary>
        /// Resolves the locale service on each call and selects its country code.
        /// </summary>
        private void SetCountryCode()
        {
            ILocaleService locale = _Container.Resolve<ILocaleService>();
            SetCountry(locale.CountryCode);

        }


        /// <summary>
        /// Gets the countries from the location provider, sorts them by Code and puts a placeholder
        /// with an empty Code first, then selects the locale's country. Any exception here,
        /// including the null-provider case, is rethrown as a new exception whose message is the
        /// CountryProviderMissing text, two newlines and the original message.
        /// </summary>
        private void LoadCountryList()
        {
            try
            {
                ILocationProvider CountryService = _Container.Resolve<ILocationProvider>();
                if (CountryService == null) throw new Exception(Resources.CountryProviderMissing);

                Countries = CountryService.Country_Get();
                Countries = Countries.OrderBy(k => k.Code).ToList();
                Countries.Insert(0, new Country() { Code = "", Name = "Select Country", ZipCityLookup = false });
                SetCountryCode(); // get country element from profile setting and set selected in combo
            }
            catch (Exception ex)
            {
                throw new Exception(Resources.CountryProviderMissing + Environment.NewLine + Environment.NewLine + ex.Message.ToString());
            }
        }
         
         

        public ObservableCollection<PELVAVIOArticle> Articles { get { return _Articles; } set { _Articles = value; OnPropertyChanged("Articles"); } }


        /// <summary>
        /// Choosing a catalog entry copies its values into the form through SetArticle; null, as
        /// set by Clear, copies nothing.
        /// </summary>
        public PELVAVIOArticle SelectedArticle
        {
            get { return _SelectedArticle; }
            set
            {
                _SelectedArticle = value;

                OnPropertyChanged("SelectedArticle");

                SetArticle(value);
            }
        }


        public List<PELVAVIOArticle> Artcilez { get { return _Artcilez; } set { _Artcilez = value; OnPropertyChanged("Artcilez"); } }


        /// <summary>
        /// Each change refilters the catalog list immediately.
        /// </summary>
        public string QuickSearch
        {
            get { return _QuickSearch; }
            set
            {
                _QuickSearch = value;
                OnPropertyChanged("QuickSearch");
                UpdateDisplayed();
            }
        }

        /// <summary>
        /// Empty search shows the full catalog list as loaded. Otherwise the text is trimmed,
        /// lowercased and split on spaces, an entry is kept only if its lowercased CodeDescription
        /// contains every word in any order, and the matches are sorted by CodeDescription; "bolt
        /// m8" matches "M8 HEX BOLT" but not "M10 HEX BOLT".
        /// </summary>
        private void UpdateDisplayed()
        {

            if (string.IsNullOrEmpty( QuickSearch) ) Artcilez = _ArticlesDB;
            else
            {
                List<PELVAVIOArticle> Artcilles = new List<PELVAVIOArticle>();
                var words = QuickSearch.Trim().ToLower().Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries).ToList<string>();
                foreach (PELVAVIOArticle a in _ArticlesDB)
                {
                    if (words.All(s => a.CodeDescription.ToLower().Contains(s)))
                    {
                        Artcilles.Add(a);
                    }
                }


                Artcilles = Artcilles.OrderBy(k => k.CodeDescription).ToList();
                Artcilez = Artcilles;
            }

        }

        public string ArticleCode { get { return _ArticleCode; } set { _ArticleCode = value; OnPropertyChanged("ArticleCode"); } }
        public string ArticleDescripton { get { return _ArticleDescripton; } set { _ArticleDescripton = value; OnPropertyChanged("ArticleDescripton"); } }

        /// <summary>
        /// Tests the string against ^[0-9]*$; the setters pass a single character, and an empty
        /// string would also match because the pattern allows zero digits.
        /// </summary>
        private bool NumericOnly(string input)
        {
            bool isValid = false;
            Regex regex = new Regex("^[0-9]*$");
            if (regex.IsMatch(input))
            {
                isValid = true;
            };

            return isValid;
        }


        /// <summary>
        /// Loads the article catalog for quick search without blocking the constructor. When no
        /// provider resolves, a message event is published and the catalog remains null. Otherwise
        /// the provider call runs on the thread pool and stores its result, and exceptions are
        /// captured instead of thrown, so the task always completes and the continuation always
        /// runs.
        /// </summary>
        private void LoadArticleIDs()
        {
           
            //no need to wait for this to finish
            ITNTArticlesProvider provider = _Container.Resolve<ITNTArticlesProvider>();
            if(provider == null)
            {
                PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message();
                message.MessageContents = Resources.DataProviderMissing;
                message.Title = Resources.DataProviderMissing;
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                return;
            }

            // Starts empty so searches run against an empty list until the load returns.
            _ArticlesDB = new List<PELVAVIOArticle>();

            Exception exOutput = null;
            Task.Run(() => {
                try
                {
                    _ArticlesDB = provider.Get(null, new List<int>(), true);
                }
                catch (Exception ex)
                {
                    exOutput = ex;
                }

            }).ContinueWith(task =>
            {
               // The continuation runs off the UI thread, so the refresh is posted to the
               // dispatcher; resetting QuickSearch shows the loaded catalog but also discards any
               // search text typed during the load.
               Application.Current.Dispatcher.BeginInvoke((Action) (() => { QuickSearch = ""; }));
                // A captured provider error is only logged, leaving the catalog as the empty list.
                if (exOutput != null)
                {
                    string name = MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(name + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.Highest, 0, TraceEventType.Error);
                }

            }, TaskContinuationOptions.OnlyOnRanToCompletion);


        }



        /// <summary>
        /// Copies a catalog entry's code, descriptions, weight, unit value, codes, country and
        /// packing group into the form; Quantity, currency and customs documents are left as they
        /// were. Setting Weight and UnitValue recomputes the totals with the current Quantity, and
        /// an unknown origin code selects a blank Country.
        /// </summary>
        private void SetArticle(PELVAVIOArticle article)
        {
            if( article != null)
            {
                Code = article.Code;
                Description = article.Description;
                Weight = article.ItemWeight;
                UnitValue = article.ItemValue.Amount;
                HarmonizedCode = article.HarmonizedCode;
                SetCountry(article.OriginCountryCode);
                UNNumber = article.UNNumber;
                PackingGroup = article.PackingGroup;
                InvoiceDescription1 = article.InvoiceDescription1;
                InvoiceDescription2 = article.InvoiceDescription2;
                InvoiceDescription3 = article.InvoiceDescription3;

            }
        }

        /// <summary>
        /// Looks up one article by code through the provider and copies it into the form; a missing
        /// provider publishes the same message as LoadArticleIDs, and a null result copies nothing.
        /// </summary>
        private void LoadArticle(string code)
        {
             ITNTArticlesProvider  provider = _Container.Resolve<ITNTArticlesProvider>();
            if(provider == null)
            {
                PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message();
                message.MessageContents = Resources.DataProviderMissing;
                message.Title = Resources.DataProviderMissing;
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                return;

            }

            PELVAVIOArticle article = provider.Get(code);
            SetArticle(article);

        }




    }
}
