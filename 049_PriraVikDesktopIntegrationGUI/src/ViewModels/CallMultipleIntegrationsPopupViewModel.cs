/*
 * Gathers lookup values for a linked integration in a popup. LoadIntegration resolves the wizard
 * engine, collects import mappings, picks a default mapping and builds the entry fields from the
 * mappings' additional data fields. The Fields property splits long field lists across two
 * columns. The Lookup command checks required lookup keys and reformats every field's value in
 * place, then minimizes the window with Cancel cleared; the Cancel command minimizes it with
 * Cancel set. A PropertyChanged handler reacts to the window state: maximizing refocuses the first
 * field after a short delay, and the first close hands the left-column fields to the container's
 * stored entry items.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Actions;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Extensions;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.Integration.Business;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using ImportExport = PriraVik.Integration.Business.ImportExport;
using Message = PriraVik.Client.Infrastructure.Message;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    /// <summary>
    /// Cancel starts true and only the Lookup command clears it, so any close that does not pass
    /// validation reads as cancelled.
    /// </summary>
    public class CallMultipleIntegrationsPopupViewModel : PopupViewModelBase, ICallMultipleIntegrationsPopupViewModel
    {


        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private string _Message;
        private CallMultipleImportsActionSettings _settings;

        public string Message { get { return _Message; } set { _Message = value; OnPropertyChanged("Message"); } }

        /// <summary>
        /// Set by the close handler so the stored entry items are written only once; nothing in
        /// this class resets it.
        /// </summary>
        private bool _SelectionMade;

        public bool SelectionMade { get { return _SelectionMade; } set { _SelectionMade = value; } }

        /// <summary>
        /// Both field lists start empty so the Fields getter and ClearCommand have lists to walk
        /// before LoadIntegration runs. The popup starts minimized, and the window-state handler is
        /// attached here and detached in Dispose.
        /// </summary>
        public CallMultipleIntegrationsPopupViewModel(ICallMultipleIntegrationsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) :
            base(view,container, "Link Query Information", "Link User Interface", "GUIWizardIntegrationInforamtion", PopupWindowState.Minimized)
        {
            Fields = new List<AdditionalField>();
            Fields1 = new List<AdditionalField>();
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _Message = "Please enter the information required to lookup your record.";
            PropertyChanged += AdditionalDataPopupViewModel_PropertyChanged;
        }
      

        public void Dispose()
        {
            try
            {
                PropertyChanged -= AdditionalDataPopupViewModel_PropertyChanged;
            }
            catch (Exception) { }
        }

        private bool _Cancel = true;

        /// <summary>
        /// Only a resolved ExposedIntegrationWizardDatabase contributes mappings. If any of its
        /// mappings has a MappingTypeGUID equal to settings.ImportGUID, every mapping of type
        /// Import is taken, not only the matching ones. Any other engine type leaves the list
        /// empty.
        /// </summary>
        public void LoadIntegration(CallMultipleImportsActionSettings settings)
        {
            List<IntegrationChildMapping> tempImportMappings = new List<IntegrationChildMapping>();
            IIntegrationWizardEngine eng = _Container.Resolve<IIntegrationWizardEngine>();
            if (eng is ExposedIntegrationWizardDatabase)
            {
                var database = (ExposedIntegrationWizardDatabase)eng;
                if (database.Mappings.Count(k=>k.MappingTypeGUID==settings.ImportGUID)>0)
                {
                    foreach (var m in database.Mappings.Where(k => k.MappingType == ImportExport.Import))
                    {
                        tempImportMappings.Add(m);
                    }
                }
            }

            // Mappings are sorted by description. The one whose MappingUniqueID equals
            // settings.DefaultUniqueMappingID is selected, otherwise the first one; with no
            // mappings, SelectedMapping keeps its earlier value.
            AvailableMappings = tempImportMappings.OrderBy(k => k.Description).ToList();
            if (AvailableMappings.Count(k => k.MappingUniqueID == settings.DefaultUniqueMappingID) > 0)
            {
                SelectedMapping = AvailableMappings.First(k => k.MappingUniqueID == settings.DefaultUniqueMappingID);
            }
            else
            {
                if (AvailableMappings.Count > 0)
                {
                    SelectedMapping = AvailableMappings[0];
                }
            }

            // Fields are cloned, so editing them leaves the mappings' own fields untouched. Fields
            // that are unmapped or left at the '~~ Select Mapping ~~' choice are skipped, and
            // duplicates are dropped by IntegrationKey with the first occurrence kept. For
            // example, two mappings that both expose key OrderNo yield one OrderNo field.
            List<AdditionalField> tempfields = new List<AdditionalField>();
            foreach (var m in AvailableMappings)
            {
                // A null field list is replaced on the mapping itself, so loading changes the
                // mapping object.
                if (m.Mapping.AdditionalDataFields == null)
                {
                    m.Mapping.AdditionalDataFields = new List<AdditionalField>();
                }
                
                foreach (var k in m.Mapping.AdditionalDataFields)
                {
                    if (k.DataColumnMapping != null && k.DataColumnMapping != "~~ Select Mapping ~~")
                    {
                        AdditionalField newk = k.CloneObject();
                        if (tempfields.Count(ok => ok.IntegrationKey == newk.IntegrationKey) < 1)
                        {
                            tempfields.Add(newk);
                        }
                    }
                }
            }
            // With no usable field, a single empty text field described as ID is supplied, so
            // Fields[0] below always exists.
            if (tempfields.Count < 1)
            {
                tempfields.Add(new AdditionalField() { IntegrationKey = "IntegrationKey1_018779C2-D8679ADC64", FieldType = AdditionalType.Text, Description = "ID", Value = "" });
            }
            Fields = tempfields;

            // Fields returns a new list holding the same field objects, so this sets focus on the
            // first stored field.
            Fields[0].Focused = true;
        }


        private List<IntegrationChildMapping> _AvailableMappings;
        public List<IntegrationChildMapping> AvailableMappings { get { return _AvailableMappings; } set { _AvailableMappings = value; OnPropertyChanged("AvailableMappings"); } }

        private IntegrationChildMapping _SelectedMapping;
        public IntegrationChildMapping SelectedMapping { get { return _SelectedMapping; } set { _SelectedMapping = value; OnPropertyChanged("SelectedMapping"); } }


        #region Collections

        private List<AdditionalField> _Fields1;
        public List<AdditionalField> Fields1 { get { return _Fields1; } set { _Fields1 = value; OnPropertyChanged("Fields1"); } }

        private List<AdditionalField> _Fields;
        /// <summary>
        /// Reading joins the left and right columns into a new list. Writing more than 12 items
        /// splits them: the left column gets Count / 2 and the right gets the rest, so 13 fields
        /// give 6 and 7. A list of 12 or fewer goes to the left column only.
        /// </summary>
        public List<AdditionalField> Fields
        {
            get
            {
                List<AdditionalField> t = new List<AdditionalField>();
                if (_Fields != null)
                {
                    t.AddRange(_Fields);
                }
                if (_Fields1 != null)
                {
                    t.AddRange(_Fields1);
                }
                return t;
            }
            set
            {
                if (value != null && value.Count > 12)
                {
                    int perlist = value.Count / 2;

                    List<AdditionalField> leftitems = new List<AdditionalField>();
                    List<AdditionalField> rightitems = new List<AdditionalField>();

                    for (int i = 0; i < perlist; i++)
                    {
                        leftitems.Add((AdditionalField)value[i]);
                    }
                    for (int i = perlist; i < value.Count; i++)
                    {
                        rightitems.Add((AdditionalField)value[i]);
                    }

                    _Fields = leftitems;
                    _Fields1 = rightitems;
                }
                else
                {
                    _Fields = value;
                }
                OnPropertyChanged("Fields");
            }
        }
        #endregion
        /// <summary>
        /// Maximizing clears Focused on the first field. A worker then sleeps 200 ms and, when it
        /// completes, sets Focused again, so the view sees a false-to-true change after the window
        /// is shown.
        /// </summary>
        private void AdditionalDataPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Maximized)
            {
                
                if (Fields != null && Fields.Count > 0)
                {        
                    Fields[0].Focused = false;
                }

                BackgroundWorker wrkr = new BackgroundWorker();
                wrkr.WorkerReportsProgress = true;
                wrkr.WorkerSupportsCancellation = false;
                wrkr.DoWork += (object s, DoWorkEventArgs args) =>
                {
                    System.Threading.Thread.Sleep(200);
                };
                wrkr.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
                {
                    if (Fields != null && Fields.Count > 0)
                    {                       
                        Fields[0].Focused = true;                    
                    }
                };
                wrkr.RunWorkerAsync();
            }
            else
            {
                // On close (Cancel's or Lookup's Minimized, the frame's X Closed, or Hidden), once,
                // the waiting action is answered; Cancel stays true unless Lookup passed. The entered
                // values are handed to the stored entry items. Only _Fields is passed, so a
                // right-hand column from a split is not included.
                if (e.PropertyName == "WindowState" && (this.WindowState == PopupWindowState.Minimized || this.WindowState == PopupWindowState.Closed || this.WindowState == PopupWindowState.Hidden) && !SelectionMade)
                {

                    SelectionMade = true;
                   
                    // Failures to resolve or assign are swallowed, so the popup still closes when
                    // no stored entry items are registered.
                    try
                    {
                        IStoredUserEntryItems additional = _Container.Resolve<IStoredUserEntryItems>();
                        additional.Batch = false;
                        additional.Fields = _Fields;
                    }
                    catch (Exception) { }

                }
            }
        }

        /// <summary>
        /// Read by the caller after the popup closes; only the commands in this class set it.
        /// </summary>
        public bool Cancel { get { return _Cancel; } private set { _Cancel = value; }}

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        param =>
                        {
                            // Cancel is set before the window state changes, so it is already true
                            // when the close handler runs.
                            Cancel = true;
                            this.WindowState = PopupWindowState.Minimized;
                        },
                        param =>
                        {
                            return true;
                        }
                        );
                }

                return _CancelCommand;
            }
        }

        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                        param =>
                        {
                            // Fields already includes the right column's items, so the second loop
                            // clears those items again. Values become null rather than empty
                            // strings.
                            if (Fields != null)
                            {
                                foreach (var f in Fields)
                                {
                                    f.Value = null;
                                }
                                foreach (var ff in Fields1)
                                {
                                    ff.Value = null;
                                }


                            }

                        },
                        param =>
                        {
                            return true;
                        }
                        );
                }

                return _ClearCommand;
            }
        }

        private bool _FocusLookupBeforeClose;

        public bool FocusLookupBeforeClose { get { return _FocusLookupBeforeClose; } set { _FocusLookupBeforeClose = value; OnPropertyChanged("FocusLookupBeforeClose"); } }

        private RelayCommand _LookupCommand;
        public ICommand LookupCommand
        {
            get
            {
                if (_LookupCommand == null)
                {
                    _LookupCommand = new RelayCommand(
                        param =>
                        {

                            // Set to false and then true so every Lookup raises a change to true,
                            // even when it was already true, letting the view move focus before
                            // the window closes.
                            FocusLookupBeforeClose = false;
                            FocusLookupBeforeClose = true;

                            var _MappingExpectation = SelectedMapping.Mapping;


                            AdditionalDataSelectionMadePayload message = new AdditionalDataSelectionMadePayload();
                            // A copy of the left column with the right column appended, so each
                            // field is listed and reformatted once.
                            message.Fields = new List<AdditionalField>(_Fields);
                            if (Fields1 != null)
                            {
                                message.Fields.AddRange(Fields1);
                            }
                            message.GUID = SelectedMapping.MappingUniqueID;

                            // Required lookup fields with a null or empty value are collected by
                            // description, one per line. The check runs on the raw value before
                            // reformatting, so a value of only spaces passes and then becomes
                            // empty.
                            string RequiredFields = "";
                            foreach (var f in message.Fields)
                            {
                                if (f.IntegrationLookupKey == true)
                                {
                                    if (f.Value == null || f.Value.ToString() == "")
                                    {
                                        RequiredFields += f.Description + Environment.NewLine;
                                    }
                                }

                                // Delimited multi-line values become a quoted, comma-separated
                                // list. Lines are split on CR or LF with empty ones dropped, each
                                // line is trimmed, and single quotes become backquotes. For
                                // example, lines a and b'c build 'a','b`c',' and cutting the last
                                // two characters gives 'a','b`c'. An empty value gives an empty
                                // string.
                                if (f.FieldType == AdditionalType.MultiLineTextDelimited)
                                {
                                    string params1 = "";
                                    var splitV = (f.Value ?? "").ToString().Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
                                    if (splitV.Length > 0)
                                    {
                                        params1 += "'";
                                    }
                                    foreach (var v in splitV)
                                    {
                                        params1 += v.Trim().Replace("'", "`") + "','";
                                    }
                                    if (params1.EndsWith(",'"))
                                    {
                                        params1 = params1.Substring(0, params1.Length - 2);
                                    }

                                    f.Value = params1;
                                }
                                else
                                {

                                    // Other values have their trimmed lines joined with ^, so
                                    // lines x and y give x^y, and a single line is just trimmed.
                                    // Values are changed in place on the shared field objects,
                                    // even when the required check below then refuses the lookup.
                                    string params1 = "";

                                    var splitV = (f.Value ?? "").ToString().Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
                                    if (splitV.Length > 0)
                                    {
                                        params1 = params1 ?? "";
                                    }
                                    foreach (var v in splitV)
                                    {
                                        params1 += v.Trim() +"^";
                                    }
                                    if (params1.EndsWith("^"))
                                    {
                                        params1 = params1.Substring(0, params1.Length - 1);
                                    }

                                    f.Value = params1;
                                }
                            }

                            // A missing required field shows an entry error and leaves the window
                            // open with Cancel unchanged. Only a complete set clears Cancel and
                            // minimizes, which runs the close handler.
                            if (RequiredFields.Trim() != "")
                            {
                                RequiredFields = "The following required lookup fields need to be populated: " + Environment.NewLine + RequiredFields;
                                Message vMessage = new Message()
                                {
                                    Title = "Entry Error",
                                    MessageContents = RequiredFields
                                };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(vMessage);
                            }
                            else
                            {
                                Cancel = false;
                                this.WindowState = PopupWindowState.Minimized;
                            }
                        },
                        param =>
                        {
                            return true;
                        }
                        );
                }

                return _LookupCommand;
            }
        }
    }
}
