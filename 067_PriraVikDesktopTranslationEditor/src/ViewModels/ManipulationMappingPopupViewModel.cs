/*
 * Backs a popup in which the user builds an ordered list of text manipulation steps for one mapped
 * field, previews them against sample values, and then either hands the result back to its caller
 * or writes it to a stored translation. The picker list is loaded on a worker thread at
 * construction and whenever scripts or translations are reloaded, and the Translation setter waits
 * for that load before filling the applied list. Adding or editing a step opens a separate editor
 * popup through the event aggregator, seeded with the samples as they stand just before that step.
 * The editor's save event comes back to a handler here that finds the step by TranslationID and
 * type, replaces its settings and recomputes the preview. SaveCommand either publishes the steps
 * under ManipulationID or, after LoadSaved, serializes them to XML and updates the database row.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Help;
using Dt = PriraVik.DataHelper.Translation;
using Adapters = PriraVik.Client.Infrastructure.Adapters;
using Services = PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.TranslationEditor.GUI.Events;
using PriraVik.Desktop.TranslationEditor.GUI.Views;
using System.Linq;
using System.Data;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Text;
using System.Runtime.CompilerServices;
using System.IO;
using System.Xml.Serialization;


namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    using Events = PriraVik.Client.Infrastructure.Events;
    using Services = PriraVik.Client.Infrastructure.Services;

    /// <summary>
    /// This class is responsible for editing the manipulations applied to a mapping.
    /// </summary>
    public class ManipulationMappingPopupViewModel : PopupViewModelBase, IManipulationMappingPopupViewModel
    {
        #region Fields

        //Global variables
        IEventAggregator _EventAggregator;
        /// <summary>
        /// Used to resolve the data providers and settings stores, and the editor view models
        /// opened for each step, each time they are needed.
        /// </summary>
        IUnityContainer _Container;
        Adapters.Logging.ILogger _Logger;
        Services.IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// When true, opening the window goes straight into the text conversion editor; see the
        /// PropertyChanged handler below.
        /// </summary>
        bool _AddAndOpenEditText;
        public bool AddAndOpenEditText
        {

            get { return _AddAndOpenEditText; }
            set
            {
                _AddAndOpenEditText = value;
                OnPropertyChanged("AddAndOpenEditText");
            }
        }
        /// <summary>
        /// Type of the output field. Save writes its FullName as the cast type, so it must be set
        /// before a database save, and the text compare, null value and text conversion editors
        /// receive it as their output type.
        /// </summary>
        System.Type _ObjectType;

     

        #endregion // Fields
        
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ManipulationMappingPopupViewModel(IManipulationMappingPopupView view, IEventAggregator eventaggregator
            , IUnityContainer container, Adapters.Logging.ILogger logger, Services.IUserSecurityPermissions securityRegistry)
            : base(view, container, "Edit Manipulations", "Translation Mapper GUI", "EditManipulationItem", PopupWindowState.CLOSED)
        {
            // Initialize class objects
            _ManipulationID = "";
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;


            _AddAndOpenEditText = false;
            _EventAggregator.GetEvent<Events.QuickLinksClosed>().Publish("Manip");
            // Starts the background load of the picker list. LoadingTypes is true from here until
            // that worker completes, and the Translation setter waits on it.
            InitilizeManipulations("constructor");

            //Subscribe to events
            _EventAggregator.GetEvent<FormatDateSaveEvent>().Subscribe(EditDateComplete);
            // Each editor popup reports its result through one of these events. A handler changes
            // nothing unless an applied step has the payload's ID and the matching type, so every
            // instance can receive every save event and only the one holding that step reacts.
            _EventAggregator.GetEvent<ImpliedDecimalEvent>().Subscribe(EditImpliedDecimalComplete);
            _EventAggregator.GetEvent<TextReplacementSaveEvent>().Subscribe(EditTextReplacementComplete);
            _EventAggregator.GetEvent<TextSplitSaveEvent>().Subscribe(EditTextSplitComplete);
            _EventAggregator.GetEvent<PriraVik.Desktop.TranslationEditor.GUI.Events.SaveNullReplaceEvent>().Subscribe(EditNullValueComplete);
            _EventAggregator.GetEvent<PriraVik.Desktop.TranslationEditor.GUI.Events.SaveNumericEvent>().Subscribe(EditNumericComplete);
            // Both reload events rebuild the picker list; the string they carry becomes the
            // payload parameter, which InitilizeManipulations does not read.
            _EventAggregator.GetEvent<Events.TranslationScriptsChanged>().Subscribe(InitilizeManipulations);
            _EventAggregator.GetEvent<PriraVik.Desktop.TranslationEditor.GUI.Events.ReloadTranslationsEvent>().Subscribe(InitilizeManipulations);
                _EventAggregator.GetEvent<PriraVik.Desktop.TranslationEditor.GUI.Events.SaveTextReplaceEvent> ().Subscribe (EditReplaceTextSearchComplete);
                _EventAggregator.GetEvent<PriraVik.Desktop.TranslationEditor.GUI.Events.SaveInsertTextEvent> ().Subscribe (EditAddTextComplete);
                _EventAggregator.GetEvent<PriraVik.Desktop.TranslationEditor.GUI.Events.SaveKeepTextEvent> ().Subscribe (EditKeepTextComplete);
                _EventAggregator.GetEvent<PriraVik.Desktop.TranslationEditor.GUI.Events.SaveCaseEvent> ().Subscribe (EditCaseComplete);
                _EventAggregator.GetEvent<PriraVik.Desktop.TranslationEditor.GUI.Events.SaveTrimEvent> ().Subscribe (EditTrimComplete);
                _EventAggregator.GetEvent<PriraVik.Desktop.TranslationEditor.GUI.Events.CleanTextEvent> ().Subscribe (EditCleanComplete);
                // Lets the popup react to its own WindowState changes; see the handler below.
                PropertyChanged+= ManipulationMappingPopupViewModel_PropertyChanged;
        }

        void ManipulationMappingPopupViewModel_PropertyChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Acts only when WindowState has just changed to OPEN and AddAndOpenEditText is set;
            // closing and every other property change pass through.
            if(e.PropertyName =="WindowState" && WindowState == PopupWindowState.OPEN && AddAndOpenEditText )
            {
                // The worker only sleeps 100 ms. Its completion handler does the real work, and
                // BackgroundWorker raises that handler on the starting thread's synchronization
                // context, such as the WPF dispatcher, so the step is chosen about 100 ms after
                // the window opens.
                System.ComponentModel.BackgroundWorker bg = new BackgroundWorker ();
                bg.WorkerReportsProgress = true;
                bg.WorkerSupportsCancellation = false;
                bg.DoWork += (s,args)=> {
                    System.Threading.Thread.Sleep (100);
                };
                bg.RunWorkerCompleted += (s,args )  =>{

                    // Reuses the first existing text conversion step if there is one. Otherwise it
                    // appends a new one holding an empty conversion list, which
                    // EditMappedTranslation then seeds with Boolean defaults when ObjectType is
                    // bool.
                    if ((from k in ManipulationsApplied where k.ManipulationType == Dt.Manipulations.TextConversion select k).Count () > 0) {
                        // SelectedManipulation is the picker's selection property, and here it is
                        // pointed at an applied step rather than a picker entry.
                        SelectedManipulation = (from k in ManipulationsApplied where k.ManipulationType == Dt.Manipulations.TextConversion select k).First ();
                        EditMappedTranslation (SelectedManipulation);
                    }else{
                        Dt.TranslationItem ItemToEdit = new Dt.TranslationItem ();

                        ItemToEdit.ManipulationType = Dt.Manipulations.TextConversion;
                        ItemToEdit.SetObject ( new List<Dt.ConversionItem > ());
                        ManipulationsApplied.Add (ItemToEdit);
                        EditMappedTranslation (ItemToEdit);
                    }



                };

                bg.RunWorkerAsync ();
            }
        }

        #endregion // Constructor

        #region public properties

        public System.Type ObjectType 
        { 
            get { return _ObjectType; } 
            set 
            { 
                _ObjectType = value;
                OnPropertyChanged("ObjectType");
            } 
        }

        RelayCommand _HelpCommand = null;
        /// <summary>
        /// Gets the HelpCommand.
        /// </summary>
        public ICommand HelpCommand
        {
            get
            {
                // Each command is created on first read and then reused; every command property
                // below follows the same pattern.
                if (_HelpCommand == null)
                {
                    // The help catalog is loaded again each time the command runs, and one topic
                    // is opened by its key. When Open returns false, the user gets the
                    // not-downloaded message through DisplayMessageEvent instead.
                    _HelpCommand = new RelayCommand(param =>
                    {
                        HelpFileCatalog catalog = new HelpFileCatalog();
                        catalog.Load();
                        //Open the help file below.
                        if (!catalog.Open("A82E0E84-F42F-4268-A66E-CF1864C172B9"))
                        {
                            Message message = new Message { Title = "Help Error", MessageContents = "The help file for Data Translations is currently not downloaded.  Please try again later." };
                            _EventAggregator.GetEvent<Events.DisplayMessageEvent>().Publish(message);
                        }

                    }, param => true);
                }

                return _HelpCommand;
            }
        }

        
        #endregion // public properties

        #region Private methods

        private void LoadSavedManipulations()
        {

        }

        #endregion // Private methods

        #region private properties

        private void ReloadScripts(string name)
        {
        }

        /// <summary>
        /// The getter builds a new ManipulateData on each call and adds the same TranslationItem
        /// objects that ManipulationsApplied holds, in order. Changing an item reached through the
        /// result therefore changes the applied step too. With no applied list it returns an empty
        /// ManipulateData.
        /// </summary>
        public Dt.ManipulateData Translation
        {
            get
            {
                Dt.ManipulateData value = new Dt.ManipulateData();
                if(ManipulationsApplied != null)
                {
                    foreach(Dt.TranslationItem sv in ManipulationsApplied)
                    {
                        value.TranslationItems.Add(sv);
                    }
                }
                return value;
            }
            set
            {

                // One id ties the status dialog opened below to the cancel events that close it,
                // both in the completion handler and in the catch.
                String processID = Guid.NewGuid().ToString();
                try
                {
                    if (ManipulationsApplied == null)
                        ManipulationsApplied = new ObservableCollection<Dt.TranslationItem>();
                    // Assigning always discards the current steps first, so a value with no items
                    // leaves the list empty.
                    ManipulationsApplied.Clear();

                    if (ManipulationsAllowed == null)
                        ManipulationsAllowed = new ObservableCollection<Dt.TranslationItem>();



                    // A null value throws on this line and is handled by the catch below, after
                    // the list has already been cleared.
                    if (value.TranslationItems == null || value.TranslationItems.Count == 0)
                        return;

                    BackgroundWorker backgroundWorker = new BackgroundWorker();

                    backgroundWorker.WorkerReportsProgress = true;
                    backgroundWorker.WorkerSupportsCancellation = true;

                    Events.OpenStatusEvent evt = new Events.OpenStatusEvent()
                    {
                        AllowCancel = false,
                        JobGUID = processID,
                        Message = "Loading",
                        Title = "Loading"
                    };
                    _EventAggregator.GetEvent<Events.StatusDialogOpen>().Publish(evt);



                    // Waits only while the picker list is still empty, polling every 50 ms until
                    // InitilizeManipulations' worker clears LoadingTypes. If that load has not
                    // started, or has already finished with an error, LoadingTypes is false and
                    // the loop ends at once.
                    backgroundWorker.DoWork += (s, args) =>
                    {
                        if (ManipulationsAllowed.Count < 1)
                        {
                            while (LoadingTypes)
                            {
                                System.Threading.Thread.Sleep(50);
                            }
                        }
                    };
                    // Runs after the wait on the starting thread's context, so
                    // ManipulationsApplied is filled there and the preview is rebuilt once, after
                    // the last step is added.
                    backgroundWorker.RunWorkerCompleted += (s, args) =>
                    {

                        _EventAggregator.GetEvent<Events.StatusDialogCanceled>().Publish(new Events.StatusCancel() { JobGUID = processID });

                        if (value != null)
                        {
                            foreach (Dt.TranslationItem sv in value.TranslationItems)
                            {
                                // Saved translation steps are copied into a fresh TranslationItem
                                // that shares the same settings object. Every other step is added
                                // as the caller's own instance.
                                if (sv.ManipulationType == Dt.Manipulations.SavedTranslationItem)
                                {
                                    Dt.TranslationItem newsv = new Dt.TranslationItem();
                                    newsv.ManipulationType = Dt.Manipulations.SavedTranslationItem;
                                    object item = sv.GetObject();
                                    newsv.SetObject(item);
                                    ManipulationsApplied.Add(newsv);
                                }
                                else
                                {
                                    ManipulationsApplied.Add(sv);
                                }
                            }
                        }


                        ShowSampleData();
                    };

                    backgroundWorker.RunWorkerAsync();
                }
                catch (Exception ex)
                {
                    // Closes the status dialog if it was opened; the exception itself is not shown
                    // to the user.
                    _EventAggregator.GetEvent<Events.StatusDialogCanceled>().Publish(new Events.StatusCancel() { JobGUID = processID });
                }




            }
        }

        /// <summary>
        /// Key of the mapping being edited. It is sent as the TranslationID of every
        /// SaveDataTranslationEvent this class publishes.
        /// </summary>
        String _ManipulationID;

        public string ManipulationID
        {
            get { return _ManipulationID; }
            set { _ManipulationID = value; }
        }

        #endregion // private properties

        #region Events
        /// <summary>
        /// Applies a text split editor's result. The step is found by TranslationID plus type, its
        /// settings object is replaced with the payload's value, and the preview is recomputed. A
        /// payload whose ID matches no TextSplit step is ignored.
        /// </summary>
        private void EditTextSplitComplete(PriraVik.Desktop.TranslationEditor.GUI.Events.TextSplitPayload p)
        {
            if (p != null)
            {
                // The Count check guarantees that the FirstOrDefault below is not null. If IDs are
                // duplicated, only the first matching step changes.
                if((from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.TextSplit select k).Count() > 0)
                {
                    Dt.TranslationItem SaveValue = (from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.TextSplit select k).FirstOrDefault();
                    SaveValue.SetObject( p.Split);
                    ShowSampleData(); 
                }
            }
        }
        /// <summary>
        /// Same pattern for text conversion steps: the payload's TextReplacement list replaces the
        /// step's conversion list as a whole.
        /// </summary>
        private void EditTextReplacementComplete(TextReplacementPayload p)
        {
            if (p != null)
            {
                if ((from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.TextConversion select k).Count() > 0)
                {
                    Dt.TranslationItem SaveValue = (from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.TextConversion select k).FirstOrDefault();
                    SaveValue.SetObject( p.TextReplacement);
                    ShowSampleData(); 
                }
            }
        }
        /// <summary>
        /// Same pattern for implied decimal steps, storing the payload's ImpliedDecimal settings.
        /// </summary>
        private void EditImpliedDecimalComplete(ImpliedDecimalPayload p)
        {
            if (p != null)
            {
                if ((from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.ImpliedDecimal select k).Count() > 0)
                {
                    Dt.TranslationItem SaveValue = (from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.ImpliedDecimal select k).FirstOrDefault();
                    SaveValue.SetObject( p.ImpliedDecimal);
                    ShowSampleData(); 
                }
            }
        }
        /// <summary>
        /// Same pattern for numeric mapping steps, storing the payload's Convert value.
        /// </summary>
        private void EditNumericComplete(SaveNumericPayload p)
        {
            if (p != null)
            {
                if ((from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.NumericMapping select k).Count() > 0)
                {
                    Dt.TranslationItem SaveValue = (from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.NumericMapping select k).FirstOrDefault();
                    SaveValue.SetObject( p.Convert);
                    ShowSampleData(); 
                }
            }
        }
        /// <summary>
        /// Same pattern for date format steps, storing the payload's DateFormat.
        /// </summary>
        private void EditDateComplete(FormatDatePayload p)
        {
            if (p != null)
            {
                if ((from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.DateFormatMapping select k).Count() > 0)
                {
                    Dt.TranslationItem SaveValue = (from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.DateFormatMapping select k).FirstOrDefault();
                    SaveValue.SetObject( p.DateFormat);
                    ShowSampleData(); 
                }
            }
        }
        /// <summary>
        /// Null value results match on the payload's GUID rather than an ID. They arrive as a bare
        /// value, which is wrapped in a new DefaultEmptyString before being stored.
        /// </summary>
        private void EditNullValueComplete(SaveNullReplacPayload p)
        {
            if (p != null)
            {
                if ((from k in ManipulationsApplied where k.TranslationID == p.GUID && k.ManipulationType == Dt.Manipulations.NullValueMapping select k).Count() > 0)
                {
                    Dt.TranslationItem SaveValue = (from k in ManipulationsApplied where k.TranslationID == p.GUID && k.ManipulationType == Dt.Manipulations.NullValueMapping select k).FirstOrDefault();
                    Dt.DefaultEmptyString newValue = new Dt.DefaultEmptyString();
                    newValue.ReplacementValue = p.ReplaceValue;
                    SaveValue.SetObject( newValue);
                    ShowSampleData(); 
                }
            }
        }


        #endregion //  event

        #region Command Methods

        RelayCommand _SaveCommand = null;
        /// <summary>
        /// Gets the SaveCommand.
        /// </summary>
        /// 
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // With SaveOnClose the steps go to the database through Save, whose worker
                    // closes the popup once the row is written. Otherwise they are only published
                    // to the parent under ManipulationID and the popup closes here. An exception
                    // is shown instead and the popup stays open.
                    _SaveCommand = new RelayCommand(param =>
                    {

                        try
                        {
                            if (SaveOnClose)
                            {
                                Save();
                                // Once Save has started its worker, that worker closes the popup
                                // when done, so nothing more happens here. This also applies when
                                // Save's setup failed and it showed its own error, which leaves
                                // the popup open. A null _SavedID compares false with -1 both here
                                // and in Save, so in that case nothing is written or published and
                                // the popup closes below.
                                if (_SavedID > -1)
                                    return;
                            }
                            else
                            {
                                Events.EditDataTranslationPayload evt = new Events.EditDataTranslationPayload();
                                evt.TranslationID = ManipulationID; evt.Translation = Translation;
                                _EventAggregator.GetEvent<Events.SaveDataTranslationEvent>().Publish(evt);
                            }

                        }
                        catch (Exception ex)
                        {
                            Message message = new Message { Title = "Save Error", MessageContents = ex.Message };
                            _EventAggregator.GetEvent<Events.DisplayMessageEvent>().Publish(message);
                            return;
                        }

                        // Reached after publishing in the non-database path, and also when
                        // SaveOnClose is set without a saved id.
                        WindowState = PopupWindowState.CLOSED;

                    }, param => true);
                }

                return _SaveCommand;
            }
        }
        /// <summary>
        /// Saves the translation to the database.
        /// </summary>
        private void Save()
        {
            // Guards direct calls; SaveCommand itself only calls this when SaveOnClose is set.
            if (!SaveOnClose)
                return;

            // Only a row loaded through LoadSaved is written; a null or negative _SavedID skips
            // the whole save.
            if (_SavedID > -1)
            {
                // The worker later reads only quoteXmlLoad.Translation, a snapshot of the steps
                // taken here on the calling thread.
                Models.Mappings quoteXmlLoad = new Models.Mappings();
                // ObjectType must be set. A null type throws here, before any status dialog opens,
                // and SaveCommand's catch shows the exception as a Save Error.
                quoteXmlLoad.CastType = ObjectType.FullName.ToString();
                quoteXmlLoad.Data = new List<PriraVik.Desktop.TranslationEditor.GUI.Models.TranslateData>();
                quoteXmlLoad.Translation = Translation;
                quoteXmlLoad.Concatentations = new List<PriraVik.DataHelper.Translation.ConcatenationItem>();



                // Resolved on the calling thread and captured by the worker below.
                PriraVik.Client.Infrastructure.DataProviders.ISettingFileProvider databaseStore = _Container.Resolve<PriraVik.Client.Infrastructure.DataProviders.ISettingFileProvider>();

                String processID = Guid.NewGuid().ToString();
                try
                {
                    BackgroundWorker backgroundWorker = new BackgroundWorker();

                    backgroundWorker.WorkerReportsProgress = true;
                    backgroundWorker.WorkerSupportsCancellation = true;

                    Events.OpenStatusEvent evt = new Events.OpenStatusEvent()
                    {
                        AllowCancel = false,
                        JobGUID = processID,
                        Message = "Saving",
                        Title = "Saving"
                    };
                    _EventAggregator.GetEvent<Events.StatusDialogOpen>().Publish(evt);



                    // Runs on a worker thread. It serializes a SavedTranslation holding the stored
                    // name, GUID, database id, the snapshot's steps and the cast type to XML with
                    // XmlSerializer, then overwrites the existing row through Update. Any
                    // exception here arrives as args.Error in the completion handler.
                    backgroundWorker.DoWork += (s, args) =>
                    {
                        PriraVik.DataHelper.Translation.SavedTranslation saveTranslation = new Dt.SavedTranslation();
                        saveTranslation.TranslationName = _SavedName;
                        saveTranslation.TranslationGUID = _SaveUniqueID;
                        saveTranslation.DatabaseID = _SavedID;
                        saveTranslation.TranslationItems = quoteXmlLoad.Translation.TranslationItems;
                        saveTranslation.OptionalDefaultCastType = ObjectType.FullName.ToString();
                        StringBuilder sb = new StringBuilder();
                        using (StringWriter textWriter = new StringWriter(sb))
                        {
                            XmlSerializer xmlSerializer = new XmlSerializer(saveTranslation.GetType());
                            xmlSerializer.Serialize(textWriter, saveTranslation);
                        }


                        // SettingType and SettingSubType both name SavedTranslation, the type
                        // LoadSaved deserializes. The row keeps the loaded DatabaseID and name,
                        // and CreateDate is set to the current local time.
                        PriraVik.BusinessObjects.DatabaseSettingFile newFile = new PriraVik.BusinessObjects.DatabaseSettingFile()
                        {
                            CreateDate = DateTime.Now,
                            DatabaseID = _SavedID,
                            GroupID = null,
                            UserID = null,
                            Name = _SavedName,
                            SettingSubType = "PriraVik.DataHelper.Translation.SavedTranslation",
                            SettingType = "PriraVik.DataHelper.Translation.SavedTranslation",
                            XML = sb.ToString()
                        };

                        databaseStore.Update(newFile);
                        // Both events are published from the worker thread after the row is
                        // written. The second payload rebuilds Translation from
                        // ManipulationsApplied at this moment, not from the snapshot above.
                        _EventAggregator.GetEvent<Events.ReloadSavedTranslationsEvent>().Publish("Reload");
                        Events.EditDataTranslationPayload payload = new Events.EditDataTranslationPayload();
                        payload.TranslationID = ManipulationID; payload.Translation = Translation;
                        _EventAggregator.GetEvent<Events.SaveDataTranslationEvent>().Publish(payload);
                    };
                    // On error the popup stays open with its steps and shows the message. On
                    // success it closes, queues a Clear of the steps and publishes
                    // ReloadTranslationsEvent; this class also subscribes to that event, so its
                    // own picker list is rebuilt.
                    backgroundWorker.RunWorkerCompleted += (s, args) =>
                    {
                        _EventAggregator.GetEvent<Events.StatusDialogCanceled>().Publish(new Events.StatusCancel() { JobGUID = processID });
                        if (args.Error != null)
                        {
                            Message errMessage = new Message { Title = "Save Error", MessageContents = args.Error.Message };
                            _EventAggregator.GetEvent<Events.DisplayMessageEvent>().Publish(errMessage);
                            return;
                        }
                        WindowState = PopupWindowState.CLOSED;
                        ClearCommand.Execute(null);
                        _EventAggregator.GetEvent<PriraVik.Desktop.TranslationEditor.GUI.Events.ReloadTranslationsEvent>().Publish("delete");


                    };

                    backgroundWorker.RunWorkerAsync();
                }
                catch (Exception ex)
                {
                    // A setup failure closes the status dialog and reports the message. The popup
                    // stays open, because SaveCommand returns once it sees the saved id.
                    Message message = new Message { Title = "Save Error", MessageContents = ex.Message };
                    _EventAggregator.GetEvent<Events.StatusDialogCanceled>().Publish(new Events.StatusCancel() { JobGUID = processID });
                    _EventAggregator.GetEvent<Events.DisplayMessageEvent>().Publish(message);
                }
            }
        }
      


        RelayCommand _CancelCommand = null;
        /// <summary>
        /// Gets the CancelCommand.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Closes without publishing or saving; the applied steps stay in memory as
                    // they are.
                    _CancelCommand = new RelayCommand(param =>
                    {

                        WindowState = PopupWindowState.CLOSED;

                    }, param => true);
                }

                return _CancelCommand;
            }
        }

        RelayCommand _ClearCommand = null;
        /// <summary>
        /// Gets the ClearCommand.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        Clear();

                    }, param => true);
                }

                return _ClearCommand;
            }
        }
        /// <summary>
        /// Clears the applied manipulations.
        /// </summary>
        private void Clear()
        {
            // Posted to the UI dispatcher rather than run inline, so the list empties only after
            // the current dispatcher work finishes. Callers such as LoadSaved carry on before the
            // clear has happened.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (ManipulationsApplied == null)
                    ManipulationsApplied = new ObservableCollection<Dt.TranslationItem>();
                ManipulationsApplied.Clear();
            }));

        }

        /// <summary>
        /// True only when there is at least one sample value, so a null or empty sample list hides
        /// the preview.
        /// </summary>
        public Boolean SampleDataVisible
        {
            get
            {
                if (_SampleData == null || _SampleData.Count == 0)
                    return false;
                else
                    return true;

            }
        }

        List<String> _SampleData = null;
        public List<String> SampleData
        {
            get { return _SampleData; }
            set
            {

                // Stores a sorted copy without nulls or duplicates, so the stored list is never
                // the caller's list and never null. For example, {"b", null, "a", "b"} is stored
                // as {"a", "b"}, and a null value becomes an empty list. Sorting uses the default
                // string comparer.
                List<String> newValue = new List<string>();

                if(value != null)
                {
                    foreach(String s in value)
                    {
                        if (s != null && !newValue.Contains(s))
                            newValue.Add(s);
                    }
                }
                newValue.Sort();
                _SampleData = newValue;
                OnPropertyChanged("SampleData");
                OnPropertyChanged("SampleDataVisible");
                // Rebuilds the preview with empty outputs only; outputs are filled in when
                // ShowSampleData runs after a step changes.
                BuildSample();
            }
        }

        DataTable _SampleContents = null;
        public DataTable SampleContents
        {
            get
            {
                return _SampleContents;
            }
            set
            {
                _SampleContents = value;
                OnPropertyChanged("SampleContents");
            }
        }
        /// <summary>
        /// Builds a fresh table with Input and Output columns, one row per sample and an empty
        /// Output, then replaces SampleContents with it so that bindings receive a new table.
        /// </summary>
        private void BuildSample()
        {
            DataTable NewContents = new DataTable();
            NewContents.Columns.Add("Input");
            NewContents.Columns.Add(FormatColumn);
            if(SampleData != null)
            {
                foreach (String s in SampleData)
                {
                    NewContents.Rows.Add(new object[] { s, "" });
                }
            }
            SampleContents = NewContents;

        }

        /// <summary>
        /// BuildSample sets up the columns, Clear drops its placeholder rows, and AppliedSampleData
        /// with no GUID adds one row per sample holding the input and its output after every step.
        /// If loading the translations fails, the table is left empty. If applying throws partway,
        /// it keeps the rows added so far.
        /// </summary>
        private void ShowSampleData()
        {
            BuildSample();
            SampleContents.Clear();
            AppliedSampleData(null);
            OnPropertyChanged("SampleData");
        }

        /// <summary>
        /// Header of the preview table's output column.
        /// </summary>
        String FormatColumn = "Output";

        /// <summary>
        /// Runs every sample through the steps and returns the outputs in sample order. With a
        /// blank GUID, all steps apply and each result is also added to SampleContents. With a
        /// GUID, only the steps before that step apply and nothing is added to the table, which
        /// gives an editor the values its own step will receive.
        /// </summary>
        private List<String> AppliedSampleData(String GUID)
        {
           
            try
            {
                if(_SampleData == null )
                    return new List<string>(); 
                
                // Saved and custom translations are loaded again on each call and passed to Apply,
                // so steps that refer to them run against their current definitions.
                PriraVik.Client.Infrastructure.DataProviders.ISavedTranslations database = _Container.Resolve<PriraVik.Client.Infrastructure.DataProviders.ISavedTranslations>();
                System.Collections.Generic.List<Dt.SavedTranslation> avaliableTranslations = database.LoadTranslations();
                Services.SettingFile settingFile = new Services.SettingFile();
                settingFile.ObjectSubType = typeof(Dt.CustomTranslation).FullName;
                settingFile.ObjectType = typeof(Dt.CustomTranslation).FullName;
                settingFile.UserLevel = Services.SettingFile.SaveLevel.System;

                List<Dt.CustomTranslation> customTranslations = new List<Dt.CustomTranslation>();
                Services.ISettingsFileStore settingStore = _Container.Resolve<Services.ISettingsFileStore>();

                System.Collections.Generic.List<Dt.CustomTranslation> cTs = settingStore.GetAll<Dt.CustomTranslation>(settingFile, null);
                foreach (Dt.CustomTranslation ct in cTs)
                    customTranslations.Add(ct);

                // Reassigning this copy's TranslationItems below leaves ManipulationsApplied
                // untouched, since Translation always builds a new ManipulateData.
                Dt.ManipulateData translationEditor = Translation.Clone();
                List<Dt.TranslationItem> temp = new List<Dt.TranslationItem>();
                if (GUID != null && GUID.Trim() != "")
                {
                    // secondStep ends as the index of the last step whose TranslationID equals
                    // GUID, or -1 when none does. Example: for steps [Trim, Case, Clean] with the
                    // GUID of Case, secondStep is 1, so only Trim is kept. An unknown GUID keeps
                    // no steps at all.
                    Int32 firstStep = 0;
                    Int32 secondStep = -1;
                    foreach (Dt.TranslationItem translationItem in translationEditor.TranslationItems)
                    {
                        if(translationItem.TranslationID == GUID)
                        secondStep = firstStep;
                        firstStep++;
                    }


                    for(Int32 i = 0; i < secondStep; i++)
                    {

                            temp.Add(translationEditor.TranslationItems[i]);
                    }

                    translationEditor.TranslationItems = temp;

                    // If any kept Trim step uses MAX_SIZE, one more MAX_SIZE Trim is appended at
                    // the end. Example: kept [Trim MAX_SIZE, Case] becomes [Trim MAX_SIZE, Case,
                    // Trim MAX_SIZE]. A TrimText step whose object is not a Trim makes the cast
                    // throw, and the outer catch handles it.
                    Boolean customTrim = false;

                    

                    foreach(Dt.TranslationItem t in   translationEditor.TranslationItems.Where(k=>k.ManipulationType == Dt.Manipulations.TrimText))
                    {
                        Object o = t.GetObject();
                        if(o  != null)
                        {
                            Dt.Trim trItem = (Dt.Trim)o;
                            if (trItem.TrimingType == Dt.TrimType.MAX_SIZE)
                            {
                                customTrim = true;
                            }
                        }
                        
                    }
                    if(customTrim == true)
                    {
                        
                        Dt.TranslationItem ty  = new Dt.TranslationItem ();
                        ty.ManipulationType = Dt.Manipulations.TrimText;
                        ty.SetObject( new Dt.Trim { TrimingType = Dt.TrimType.MAX_SIZE});
                        temp.Add (ty);
                    }
                    translationEditor.TranslationItems = temp;
                }
                

                List<String> newSample = new List<string>();


                // An exception while applying stops at that sample. The outputs gathered so far
                // are returned, and for a blank GUID the rows already added stay in the table.
                try
                {
                    foreach (String s in SampleData)
                    {
                        String v = translationEditor.Apply(s, customTranslations, avaliableTranslations);
                        newSample.Add(v);
                        if (GUID == null || GUID.Trim() == "")
                        {
                            SampleContents.Rows.Add(new object[] { s, v });
                        }
                    }
                }
                catch (Exception exz)
                {
                }

                return newSample;
            }
            catch (Exception ex)
            {
                // A failure before applying, such as loading saved translations, returns the
                // samples unchanged, so an editor then sees the raw values.
                return SampleData;
            }
            
            
           
        }


        /// <summary>
        /// Gets and sets the EditSaveVisible property.
        /// </summary>
        private Boolean _EditSaveVisible = false;
        public Boolean EditSaveVisible
        {
            get { return _EditSaveVisible; }
            set
            {
                _EditSaveVisible = value;
                OnPropertyChanged("EditSaveVisible");
            }
        }

        RelayCommand _ManipulationAddCommand = null;
        /// <summary>
        /// Gets the ManipulationAddCommand.
        /// </summary>
        public ICommand ManipulationAddCommand
        {
            get
            {
                if (_ManipulationAddCommand == null)
                {
                    _ManipulationAddCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // When no picker entry or the NoManipulation entry is selected,
                            // nothing is added and the picker is only reset.
                            if (SelectedManipulation != null && SelectedManipulation.ManipulationType != Dt.Manipulations.NoManipulation)
                            {
                                // A new TranslationItem is made on every add, so the same picker
                                // entry can be added several times as separate steps.
                                Dt.TranslationItem ItemToEdit = new Dt.TranslationItem();
                                ItemToEdit.ManipulationType = SelectedManipulation.ManipulationType;

                                switch (SelectedManipulation.ManipulationType)
                                {
                                    // The picker entry's own CustomScriptMapping instance is
                                    // stored, so every step added from that entry shares it until
                                    // the picker list is rebuilt.
                                    case Dt.Manipulations.ApplyCustom:
                                        Dt.CustomScriptMapping custom = (Dt.CustomScriptMapping)SelectedManipulation.GetObject();
                                        ItemToEdit.SetObject(custom);
                                        break;
                                    // Saved translation steps get a copy of the setting's database
                                    // id, GUID and name rather than the picker's instance.
                                    case Dt.Manipulations.SavedTranslationItem:
                                        Dt.SavedTranslationSetting sts = (Dt.SavedTranslationSetting)SelectedManipulation.GetObject();
                                        Dt.SavedTranslationSetting newSTS = new Dt.SavedTranslationSetting();
                                        newSTS.DatabaseID = sts.DatabaseID;
                                        newSTS.TranslationGUID = sts.TranslationGUID;
                                        newSTS.TranslationName = sts.TranslationName;
                                        ItemToEdit.SetObject(newSTS);
                                        break;
                                    case Dt.Manipulations.CaseAdjustment:
                                            Dt.CaseAdjustment CaseValue = new Dt.CaseAdjustment();
                                            ItemToEdit.SetObject(CaseValue);
                                        break;
                                    case Dt.Manipulations.TrimText:
                                            Dt.Trim TrimValue = new Dt.Trim();
                                            ItemToEdit.SetObject(TrimValue);
                                        break;
                                    case Dt.Manipulations.TextCompare:
                                            Dt.TextCompare TextValue = new Dt.TextCompare();
                                            ItemToEdit.SetObject(TextValue);
                                        break; 
                                    case Dt.Manipulations.KeepText:
                                            Dt.KeepText KeepTextValue = new Dt.KeepText();
                                            ItemToEdit.SetObject(KeepTextValue);
                                        break;
                                    case Dt.Manipulations.DateFormatMapping:
                                            Dt.DateTranslationMapping DateFormatValue = new Dt.DateTranslationMapping();
                                            ItemToEdit.SetObject(DateFormatValue);
                                        break;
                                    case Dt.Manipulations.NullValueMapping:
                                            Dt.DefaultEmptyString NullValue = new Dt.DefaultEmptyString();
                                            ItemToEdit.SetObject(NullValue);
                                        break;
                                    case Dt.Manipulations.NoManipulation:
                                    case Dt.Manipulations.CleanString:
                                            Dt.CleanString CleanValue = new Dt.CleanString();
                                            ItemToEdit.SetObject(CleanValue);
                                        break;
                                    case Dt.Manipulations.ImpliedDecimal:
                                            Dt.ImpliedDecimalSettings ImpliedDecValue = new Dt.ImpliedDecimalSettings();
                                            ItemToEdit.SetObject (ImpliedDecValue);
                                        break;
                                    case Dt.Manipulations.NumericMapping:
                                            Dt.NumericGreaterLessThan NumericMapValue = new Dt.NumericGreaterLessThan();
                                            ItemToEdit.SetObject (NumericMapValue);
                                        break;
                                    case Dt.Manipulations.TextSplit:
                                            Dt.SplitSettings TextSplitValue = new Dt.SplitSettings();
                                            ItemToEdit.SetObject (TextSplitValue);
                                        break;
                                    case Dt.Manipulations.TextConversion:
                                            List<Dt.ConversionItem> converItem = new List<Dt.ConversionItem>();
                                            ItemToEdit.SetObject (converItem);
                                        break;
                                        case Dt.Manipulations.AddText:
                                            Dt.AddText addText = new Dt.AddText();
                                            ItemToEdit.SetObject (addText);
                                        break;
                                }

                                // The step goes to the end of the list. Every type except saved
                                // translations and custom scripts then opens its editor at once.
                                ManipulationsApplied.Add(ItemToEdit);
                                 if(ItemToEdit.ManipulationType != Dt.Manipulations.SavedTranslationItem && ItemToEdit.ManipulationType != Dt.Manipulations.ApplyCustom)
                                 EditMappedTranslation(ItemToEdit);
                            }

                            // Resets the picker. Single throws unless exactly one NoManipulation
                            // entry exists, for example while the picker list is still loading.
                            // The catch then shows that error, and the new step stays added.
                            SelectedManipulation = ManipulationsAllowed.Single(k => k.ManipulationType == Dt.Manipulations.NoManipulation);
                        }
                        catch (Exception ex)
                        {
                            Message m = new Message { Title = "Error", MessageContents = ex.Message };
                            _EventAggregator.GetEvent<Events.DisplayMessageEvent>().Publish(m);
                        }

                    }, param => true);

                }

                return _ManipulationAddCommand;
            }
        }


        RelayCommand _ManipulationDeleteCommand = null;
        /// <summary>
        /// Gets the ManipulationDeleteCommand.
        /// </summary>
        public ICommand ManipulationDeleteCommand
        {
            get
            {
                if (_ManipulationDeleteCommand == null)
                {
                    _ManipulationDeleteCommand = new RelayCommand(param =>
                    {

                        // Removes the step passed as the parameter and selects the first remaining
                        // step. The preview is not recomputed here.
                        if (param != null)
                        {
                            if (param is Dt.TranslationItem)
                            {
                                Dt.TranslationItem selected = (Dt.TranslationItem)param;
                                ManipulationsApplied.Remove(selected);
                                if (ManipulationsApplied.Count > 0)
                                    SelectedAppliedManipulation = ManipulationsApplied[0];

                            }
                        }


                    }, param => true);

                }

                return _ManipulationDeleteCommand;
            }
        }


    /// <summary>
    /// Applies a text compare editor's result to the TextCompare step with the payload's ID, using
    /// the same find, replace and refresh pattern as above.
    /// </summary>
    private void EditReplaceTextSearchComplete(TextReplacePaylod p)
    {
      if(p != null)
      {
        if ((from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.TextCompare select k).Count() > 0)
          {
            Dt.TranslationItem SaveValue = (from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.TextCompare select k).FirstOrDefault();
            SaveValue.SetObject( p.Compare);
            ShowSampleData(); 
          }
      }
    }

      /// <summary>
      /// Same pattern for added text, storing the payload's InsertValues.
      /// </summary>
      private void EditAddTextComplete(SaveInsertTextPayload p)
        {
            if (p != null)
            {
                if ((from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.AddText select k).Count() > 0)
                {
                    Dt.TranslationItem SaveValue = (from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.AddText select k).FirstOrDefault();
                    SaveValue.SetObject( p.InsertValues);
                    ShowSampleData(); 
                }
            }
        }

      /// <summary>
      /// Same pattern for kept text, storing the payload's KeepText.
      /// </summary>
      private void EditKeepTextComplete(SaveKeepTextPayload p)
        {
            if (p != null)
            {
                if ((from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.KeepText select k).Count() > 0)
                {
                    Dt.TranslationItem SaveValue = (from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.KeepText select k).FirstOrDefault();
                    SaveValue.SetObject( p.KeepText);
                    ShowSampleData(); 
                }
            }
        }
        /// <summary>
        /// The payload carries only the trim type, so a new Trim with that type and the step's ID
        /// replaces the old object instead of updating it.
        /// </summary>
        private void EditTrimComplete(SaveTrimPayload p)
        {
            if (p != null)
            {
                if ((from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.TrimText select k).Count() > 0)
                {
                    Dt.TranslationItem SaveValue = (from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.TrimText select k).FirstOrDefault();
                    SaveValue.SetObject( new Dt.Trim {ID = p.ID, TrimingType = p.Trim});
                    ShowSampleData(); 
                }
            }
        }

        /// <summary>
        /// As with Trim, the case type from the payload goes into a new CaseAdjustment that
        /// replaces the old object.
        /// </summary>
        private void EditCaseComplete(SaveCasePayload p)
        {
            if (p != null)
            {
                if ((from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.CaseAdjustment select k).Count() > 0)
                {
                    Dt.TranslationItem SaveValue = (from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.CaseAdjustment select k).FirstOrDefault();
                    SaveValue.SetObject( new Dt.CaseAdjustment { ID = p.ID, CaseType = p.Case });
                    ShowSampleData(); 
                }
            }
        }

        /// <summary>
        /// The regex, replacement, cleaning type and removal list are copied from the payload into
        /// a new CleanString that replaces the old one.
        /// </summary>
        private void EditCleanComplete(CleanTextPayload p)
        {
            if (p != null)
            {
                if ((from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.CleanString select k).Count() > 0)
                {
                    Dt.TranslationItem SaveValue = (from k in ManipulationsApplied where k.TranslationID == p.ID && k.ManipulationType == Dt.Manipulations.CleanString select k).FirstOrDefault();
                    SaveValue.SetObject( new Dt.CleanString {ID = p.ID, CleaningType = p.CleaningType, RegEx = p.RegEx, ReplacementValue = p.Replacement, TextToRemove = p.RemovalItems });
                    ShowSampleData(); 
                }
            }
        }

        /// <summary>
        /// Database id of the row loaded by LoadSaved, and null until then. Save and SaveCommand
        /// treat only values above -1 as a row to write.
        /// </summary>
        Int32? _SavedID = null;
        /// <summary>
        /// Name taken from the loaded row and written back on save.
        /// </summary>
        String _SavedName = "";
        Boolean _Loading = false;

        /// <summary>
        /// Puts the popup into database mode for one stored translation. It records the id, sets
        /// SaveOnClose and queues a Clear, then reads and deserializes the row on a worker and
        /// assigns its steps to Translation on the dispatcher.
        /// </summary>
        public void LoadSaved(int ID)
        {
            // _Loading is reset at the end of this method, right after the worker starts. It
            // therefore blocks only a re-entrant call during the synchronous part, not a second
            // call while the row is still loading.
            if (_Loading)
                return;

            _Loading = true;

            _SavedID = ID;
            SaveOnClose = true;
            Clear();

            PriraVik.Client.Infrastructure.DataProviders.ISettingFileProvider databaseStore = _Container.Resolve<PriraVik.Client.Infrastructure.DataProviders.ISettingFileProvider>();

            PriraVik.BusinessObjects.DatabaseSettingFile file = null;

            BackgroundWorker backgroundWorker = new BackgroundWorker();

            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = false;

            // Defaults used when the row is missing or its XML is blank: a new SavedTranslation
            // and an empty name. Its TranslationItems then reaches the Translation setter, which
            // leaves the list empty when there are no items.
            Dt.SavedTranslation defaultManip = new PriraVik.DataHelper.Translation.SavedTranslation();
            String name = "";

            // Runs on a worker thread; a database or XML error becomes args.Error in the
            // completion handler.
            backgroundWorker.DoWork += (s, args) =>
            {
                file = databaseStore.GetItem(ID);
                
                if(file != null && file.XML != null && file.XML.Trim() != "")
                {

                             name = file.Name;
                             
                    using(StringReader tr = new StringReader( file.XML))
                    {
                        XmlSerializer xSer = new XmlSerializer (typeof(Dt.SavedTranslation));
                       defaultManip =   (Dt.SavedTranslation)xSer.Deserialize (tr);
                    }
                }
            };
            backgroundWorker.RunWorkerCompleted += (s, args) =>
            {

          
                // A failed load leaves database mode, so SaveCommand publishes instead of writing.
                // The queued Clear still empties the steps.
                if (args.Error != null)
                {
                    SaveOnClose = false;
                    Message loadMessage = new Message { Title = "Load Error", MessageContents = args.Error.Message };
                    _EventAggregator.GetEvent<Events.DisplayMessageEvent>().Publish(loadMessage);
                    return;
                }
                // Posted to the dispatcher, so it runs after the Clear queued earlier. The
                // Translation setter then waits for the picker list if needed and fills the
                // applied steps.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Dt.ManipulateData tr = new Dt.ManipulateData();
                        tr.TranslationItems = defaultManip.TranslationItems;
                          // The fields are set directly, so no change notification is raised for
                          // SaveUniqueID here.
                          _SaveUniqueID = defaultManip.TranslationGUID;
                          _SavedName = name;
                         Translation =tr;
                }));
               
            };
        
            backgroundWorker.RunWorkerAsync();



            _Loading = false;
        }

        private Boolean _SaveOnClose = false;
        /// <summary>
        /// When true, SaveCommand writes the steps back to the row loaded by LoadSaved instead of
        /// publishing them to the caller.
        /// </summary>
        public Boolean SaveOnClose 
        { 
            get {return _SaveOnClose;} 
            set
            {
                _SaveOnClose = value;
                OnPropertyChanged("SaveOnClose");
            }
        }

        private String _SaveUniqueID = "";
        /// <summary>
        /// GUID of the loaded stored translation, written back as TranslationGUID on save.
        /// </summary>
        public String SaveUniqueID
        {
            get { return _SaveUniqueID; }
            set
            {
                _SaveUniqueID = value;
                OnPropertyChanged ("SaveUniqueID");
            }
        }

        /// <summary>
        /// Opens the editor popup for one step. It resolves that editor's view model from the
        /// container and passes the step's TranslationID, so the save event can find the step
        /// again. It also passes the samples as they look before this step, and the current
        /// settings, or a default when the step has none. Types without a case, such as
        /// NumericMapping and NoManipulation, reach the default throw; the catch at the end
        /// swallows it, so nothing opens.
        /// </summary>
        private void EditMappedTranslation (Dt.TranslationItem m)
        {
            try {
                var x = new Exception ("The selected type has no paramaters to edit.");

                switch (m.ManipulationType) {
                // When the step's object passes the type check, the scripting editor receives the
                // script's UniqueID; otherwise it receives an empty string.
                case Dt.Manipulations.ApplyCustom:
                    if (m.GetObject () is Dt.CSharpTranslationScripting) {
                        Dt.CustomScriptMapping csscript = (Dt.CustomScriptMapping)m.GetObject ();
                        _EventAggregator.GetEvent<Events.EditTranslationScriptingEvent> ().Publish (csscript.UniqueID);
                    } else {
                        _EventAggregator.GetEvent<Events.EditTranslationScriptingEvent> ().Publish ("");
                    }
                    
                    break;
                case Dt.Manipulations.SavedTranslationItem:
                    // A saved translation step is edited in a second instance of this view model,
                    // which gets the same output type and this step's input samples. LoadSaved
                    // puts that instance into database mode, so saving there rewrites the stored
                    // translation rather than this step.
                    ManipulationMappingPopupViewModel mm = _Container.Resolve<ManipulationMappingPopupViewModel> ();
                    mm.ObjectType = ObjectType;
                    mm.SampleData =  AppliedSampleData (m.TranslationID);

                    if (m.GetObject () is Dt.SavedTranslationSetting) {
                        Dt.SavedTranslationSetting sts = (Dt.SavedTranslationSetting)m.GetObject ();
                        // Picker entries built from a translation without a database id carry a
                        // negative DatabaseID and take the error branch.
                        if (sts.DatabaseID > -1) {
                            _EventAggregator.GetEvent<Events.OpenPopupWindow> ().Publish (mm);
                            mm.LoadSaved (sts.DatabaseID);
                        } else {

                            Message m1 = new Message { Title = "Error", MessageContents = "Unable to find translation in the database.  You must recreate the translation." };
                            _EventAggregator.GetEvent<Events.DisplayMessageEvent>().Publish(m1);
                        }
                    }
                    break;
                // With no settings yet, the clean editor starts with an empty regex, replacement
                // and removal list and NO_MANIPULATION.
                case Dt.Manipulations.CleanString:
                    CleanTextPopupViewModel cptvm = _Container.Resolve<CleanTextPopupViewModel> ();
                    cptvm.ID = m.TranslationID;
                    if (m.GetObject () == null) {
                        cptvm.RegEx = "";
                        cptvm.Replacement = "";
                        cptvm.ReplacementCase = Dt.CleanType.NO_MANIPULATION;
                        cptvm.SetList (new List<string> ());
                    } else {
                        cptvm.RegEx = ((Dt.CleanString)m.GetObject ()).RegEx;
                        cptvm.Replacement =((Dt.CleanString)m.GetObject ()).ReplacementValue;
                        cptvm.ReplacementCase =((Dt.CleanString)m.GetObject ()).CleaningType;
                        cptvm.SetList (((Dt.CleanString)m.GetObject ()).TextToRemove);
                    }
                    cptvm.SampleData =  AppliedSampleData (m.TranslationID);
                    _EventAggregator.GetEvent<Events.OpenPopupWindow> ().Publish (cptvm);
                    break;
                case Dt.Manipulations.TextCompare:
                    TextCompareViewModel vmm = _Container.Resolve<TextCompareViewModel> ();
                    vmm.ID = m.TranslationID;
                    vmm.OutputFieldType = ObjectType;
                    vmm.SampleData = AppliedSampleData (m.TranslationID);
                    if (m.GetObject () == null)
                        vmm.CompareItem = new Dt.TextCompare ();
                    else
                        vmm.CompareItem = (Dt.TextCompare)m.GetObject ();
                    _EventAggregator.GetEvent<Events.OpenPopupWindow> ().Publish (vmm);

                    break;
                case Dt.Manipulations.CaseAdjustment:
                    AdjustCasePopupViewModel epm = _Container.Resolve<AdjustCasePopupViewModel> ();
                    epm.ID = m.TranslationID;
                    epm.SampleData =  AppliedSampleData (m.TranslationID);
                    if (m.GetObject () == null)
                        epm.Case = Dt.CaseTypes.None;
                    else
                        epm.Case =((Dt.CaseAdjustment)m.GetObject ()).CaseType;
                    _EventAggregator.GetEvent<Events.OpenPopupWindow> ().Publish (epm);
                    break;
                case Dt.Manipulations.TrimText:
                    TrimPopupViewModel tpvm = _Container.Resolve<TrimPopupViewModel> ();
                    tpvm.ID = m.TranslationID;
                    tpvm.SampleData =  AppliedSampleData (m.TranslationID);
                    if (m.GetObject () == null)
                        tpvm.Trim = Dt.TrimType.NO_TRIM;
                    else
                        tpvm.Trim =((Dt.Trim)m.GetObject ()).TrimingType;
                    _EventAggregator.GetEvent<Events.OpenPopupWindow> ().Publish (tpvm);
                    break;
                case Dt.Manipulations.AddText:
                    AppendTextPopupViewModel atpvm = _Container.Resolve<AppendTextPopupViewModel> ();
                    atpvm.GUID = m.TranslationID;
                    atpvm.SampleData =  AppliedSampleData (m.TranslationID);
                    if (m.GetObject () == null)
                        atpvm.AddText = new PriraVik.DataHelper.Translation.AddText ();
                    else
                        atpvm.AddText = (Dt.AddText)m.GetObject ();
                    _EventAggregator.GetEvent<Events.OpenPopupWindow> ().Publish (atpvm);
                    break;
                case Dt.Manipulations.KeepText:
                    KeepTextPopupViewModel ktvm = _Container.Resolve<KeepTextPopupViewModel> ();

                    ktvm.GUID = m.TranslationID;
                    ktvm.SampleData = AppliedSampleData (m.TranslationID);
                    if (m.GetObject () == null)
                        ktvm.KeepText = new PriraVik.DataHelper.Translation.KeepText ();
                    else
                        ktvm.KeepText = (Dt.KeepText)m.GetObject ();
                    _EventAggregator.GetEvent<Events.OpenPopupWindow> ().Publish (ktvm);
                    break;
                // The null value editor gets no sample data, only the output type and the current
                // replacement value, or an empty string.
                case Dt.Manipulations.NullValueMapping:
                    DefaultNullValuePopupViewModel dnvpvm = _Container.Resolve<DefaultNullValuePopupViewModel> ();
                    dnvpvm.GUID = m.TranslationID;
                    dnvpvm.OutputFieldType = ObjectType;
                    if (m.GetObject () == null)
                        dnvpvm.SetValue ("");
                    else
                        dnvpvm.SetValue (((Dt.DefaultEmptyString)m.GetObject ()).ReplacementValue);
                    _EventAggregator.GetEvent<Events.OpenPopupWindow> ().Publish (dnvpvm);
                    break;
                // Of the three editors that use FocusStart, only the date editor has it set back
                // to true after being published.
                case Dt.Manipulations.DateFormatMapping:
                    DateFormattingPopupViewModel dfpvm = _Container.Resolve<DateFormattingPopupViewModel> ();
                    dfpvm.SampleData = AppliedSampleData (m.TranslationID);
                    dfpvm.FocusStart = false;
                    dfpvm.EditingGUID = m.TranslationID;

                    if (m.GetObject () == null)
                        dfpvm.DateFormating = new PriraVik.DataHelper.Translation.DateTranslationMapping ();
                    else
                        dfpvm.DateFormating = (Dt.DateTranslationMapping)m.GetObject ();
                    _EventAggregator.GetEvent<Events.OpenPopupWindow> ().Publish (dfpvm);
                    dfpvm.FocusStart = true;

                    break;
                case Dt.Manipulations.ImpliedDecimal:
                    ImpliedDecimalPopupViewModel idmpvm = _Container.Resolve<ImpliedDecimalPopupViewModel> ();
                    idmpvm.SampleData = AppliedSampleData (m.TranslationID);
                    idmpvm.FocusStart = false;
                    idmpvm.EditingGUID = m.TranslationID;
                    if (m.GetObject () == null)
                        idmpvm.ImpliedDecimal = new PriraVik.DataHelper.Translation.ImpliedDecimalSettings ();
                    else
                        idmpvm.ImpliedDecimal = (Dt.ImpliedDecimalSettings)m.GetObject ();

                    _EventAggregator.GetEvent<Events.OpenPopupWindow> ().Publish (idmpvm);
                    break;
                case Dt.Manipulations.TextSplit:
                    TextSplitPopupViewModel tspvm = _Container.Resolve<TextSplitPopupViewModel> ();
                    tspvm.SampleData =  AppliedSampleData (m.TranslationID);
                    tspvm.FocusStart = false;
                    tspvm.EditingGUID = m.TranslationID;
                    if (m.GetObject () == null)
                        tspvm.SplitString = new PriraVik.DataHelper.Translation.SplitSettings ();
                    else
                        tspvm.SplitString = (Dt.SplitSettings)m.GetObject ();


                    _EventAggregator.GetEvent<Events.OpenPopupWindow> ().Publish (tspvm);
                    break;
                // A null settings object gets an empty list that is not seeded. An existing empty
                // list is seeded in place by LoadConversionItem, so for a Boolean ObjectType the
                // defaults become part of the stored step. A non-empty list is passed on
                // unchanged.
                case Dt.Manipulations.TextConversion:
                    TextConversionPopupViewModel tcpvm = _Container.Resolve<TextConversionPopupViewModel> ();
                    tcpvm.SampleData = AppliedSampleData (m.TranslationID);
                    tcpvm.FocusStart = false;
                    tcpvm.OutputFieldType = ObjectType;
                    tcpvm.EditingGUID = m.TranslationID;
                    if (m.GetObject () == null)
                        tcpvm.TextConversion = new List<Dt.ConversionItem> ();

                    if (m.GetObject () is List<Dt.ConversionItem>) {
                        List<Dt.ConversionItem> convItem = (List<Dt.ConversionItem>)m.GetObject ();
                        if (convItem == null)
                            convItem = new List<Dt.ConversionItem> ();

                        if (convItem.Count == 0)
                            LoadConversionItem (ref convItem);
                        tcpvm.TextConversion = convItem;
                    }
                    _EventAggregator.GetEvent<Events.OpenPopupWindow> ().Publish (tcpvm);
                    break;
                default:
                    // Every type without an editor ends here. The catch below swallows this along
                    // with any casting error from the cases above.
                    throw x;
                }
            } catch (Exception ex) {

            }
        }
        RelayCommand _EditScriptCommand = null;
        /// <summary>
        /// Gets the EditScriptCommand.
        /// </summary>
        public ICommand EditScriptCommand
        {
            get
            {
                if (_EditScriptCommand == null)
                {
                    _EditScriptCommand = new RelayCommand(param =>
                    {

                            // Opens the scripting editor with the fixed payload "EditScript"
                            // rather than a script's UniqueID.
                            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.EditTranslationScriptingEvent>().Publish("EditScript");
                       


                    }, param => true);
                }

                return _EditScriptCommand;
            }
        }

        RelayCommand _ManipulationEditCommand = null;
        /// <summary>
        /// Gets the ManipulationEditCommand.
        /// </summary>
        public ICommand ManipulationEditCommand
        {
            get
            {
                if (_ManipulationEditCommand == null)
                {
                    _ManipulationEditCommand = new RelayCommand(param =>
                    {

                        if(param != null)
                        {
                            if(param is Dt.TranslationItem)
                            {
                                // This local variable shadows the SelectedManipulation property,
                                // so editing a step leaves the picker's selection unchanged.
                                Dt.TranslationItem SelectedManipulation = (Dt.TranslationItem)param;

                                EditMappedTranslation(SelectedManipulation);
                                
                            }
                        }

                    }, param => true);
                }

                return _ManipulationEditCommand;
            }
        }

        RelayCommand _SaveTranslationsCommand = null;
        /// <summary>
        /// Gets the ManageTranslationsCommand.
        /// </summary>
        public ICommand ManageTranslationsCommand
        {
            get
            {
                if (_SaveTranslationsCommand == null)
                {
                    _SaveTranslationsCommand = new RelayCommand(param =>
                    {
                        // Opens the translation management popup with the current samples; nothing
                        // here reads a result back from it.
                        ManageTranslationsPopupViewModel vm = _Container.Resolve<ManageTranslationsPopupViewModel>();
                        vm.AddSampleData(SampleData);
                        _EventAggregator.GetEvent<Events.OpenPopupWindow>().Publish(vm);


                    }, param => true);
                }

                return _SaveTranslationsCommand;
            }
        }


        /// <summary>
        /// Rebuilds the picker list; the string argument is not read.
        /// </summary>
        private void ReloadItems(String s)
        {
            InitilizeManipulations();
        }

       

        /// <summary>
        /// For a Boolean ObjectType, appends default conversions to d: 1, Y, Yes and T map to True,
        /// and 0, N, No and F map to False. For enums, other types or a null ObjectType it adds
        /// nothing. Existing entries are kept and the list is only appended to, so callers pass an
        /// empty one.
        /// </summary>
        private void LoadConversionItem(ref List<PriraVik.DataHelper.Translation.ConversionItem> d)
        {
            if (d == null) d = new List<PriraVik.DataHelper.Translation.ConversionItem>();


            if (ObjectType != null)
            {
                if (ObjectType.IsEnum)
                {
                }
                else if (ObjectType == typeof(Boolean))
                {
                    d.Add(new PriraVik.DataHelper.Translation.ConversionItem { Key = "1", Value = "True" });
                    d.Add(new PriraVik.DataHelper.Translation.ConversionItem { Key = "Y", Value = "True" });
                    d.Add(new PriraVik.DataHelper.Translation.ConversionItem { Key = "Yes", Value = "True" });
                    d.Add(new PriraVik.DataHelper.Translation.ConversionItem { Key = "T", Value = "True" });

                    d.Add(new PriraVik.DataHelper.Translation.ConversionItem { Key = "0", Value = "False" });
                    d.Add(new PriraVik.DataHelper.Translation.ConversionItem { Key = "0", Value = "False" });
                    d.Add(new PriraVik.DataHelper.Translation.ConversionItem { Key = "N", Value = "False" });
                    d.Add(new PriraVik.DataHelper.Translation.ConversionItem { Key = "No", Value = "False" });
                    d.Add(new PriraVik.DataHelper.Translation.ConversionItem { Key = "F", Value = "False" });



                }
            }
        }

        RelayCommand _ManipulationMoveUpCommand = null;
        /// <summary>
        /// Gets the ManipulationMoveUpCommand.
        /// </summary>
        public ICommand ManipulationMoveUpCommand
        {
            get
            {
                if (_ManipulationMoveUpCommand == null)
                {
                    _ManipulationMoveUpCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // Swaps the selected step with the one before it and keeps it
                            // selected. The first step, or a missing selection (index -1), stays
                            // put. The preview is not recomputed, even though step order changes
                            // the output.
                            int idx = ManipulationsApplied.IndexOf(SelectedAppliedManipulation);
                            if (idx > 0)
                            {
                                Dt.TranslationItem temp = ManipulationsApplied[idx];
                                ManipulationsApplied.RemoveAt(idx);
                                ManipulationsApplied.Insert(idx - 1, temp);
                                SelectedAppliedManipulation = temp;
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }

                    , param => true

                    );
                }

                return _ManipulationMoveUpCommand;
            }
        }

        /// <summary>
        /// Selected row in the applied list, which the move commands act on; delete sets it to the
        /// first remaining step.
        /// </summary>
        Dt.TranslationItem _SelectedAppliedManipulation = null;
        public Dt.TranslationItem SelectedAppliedManipulation
        {
            get { return _SelectedAppliedManipulation; }
            set
            {
                _SelectedAppliedManipulation = value;
                OnPropertyChanged("SelectedAppliedManipulation");
            }
        }



        RelayCommand _ManipulationMoveDownCommand = null;
        /// <summary>
        /// Gets the ManipulationMoveDownCommand.
        /// </summary>
        public ICommand ManipulationMoveDownCommand
        {
            get
            {
                if (_ManipulationMoveDownCommand == null)
                {
                    _ManipulationMoveDownCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // Moves the selected step one place later and keeps it selected; the
                            // last step stays where it is.
                            int idx = ManipulationsApplied.IndexOf(SelectedAppliedManipulation);
                            if (idx < ManipulationsApplied.Count - 1)
                            {
                                Dt.TranslationItem temp = ManipulationsApplied[idx];
                                ManipulationsApplied.RemoveAt(idx);
                                ManipulationsApplied.Insert(idx + 1, temp);
                                SelectedAppliedManipulation = temp;
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }

                    , param => true

                    );
                }

                return _ManipulationMoveDownCommand;
            }
        }



        ObservableCollection<Dt.TranslationItem> _ManipulationsApplied = null;
        /// <summary>
        /// The setter turns null into an empty collection, so the list is never null once assigned.
        /// Before the first assignment the field is still null, so Translation and Clear check for
        /// that.
        /// </summary>
        public ObservableCollection<Dt.TranslationItem> ManipulationsApplied
        {
            get { return _ManipulationsApplied; }
            set
            {
                _ManipulationsApplied = value;
                if (_ManipulationsApplied == null)
                    _ManipulationsApplied = new ObservableCollection<Dt.TranslationItem>();

                OnPropertyChanged("ManipulationsApplied");
            }
        }

        ObservableCollection<Dt.TranslationItem> _ManipulationsAllowed = null;
        /// <summary>
        /// Like ManipulationsApplied, a null assignment becomes an empty collection.
        /// </summary>
        public ObservableCollection<Dt.TranslationItem> ManipulationsAllowed
        {
            get { return _ManipulationsAllowed; }
            set
            {
                if (value == null)
                    _ManipulationsAllowed = new ObservableCollection<Dt.TranslationItem>();
                else
                    _ManipulationsAllowed = value;
                OnPropertyChanged("ManipulationsAllowed");
            }
        }

        Dt.TranslationItem _SelectedManipulation = null;
        /// <summary>
        /// Current picker entry. ManipulationAddCommand reads it and then resets it to the
        /// NoManipulation entry.
        /// </summary>
        public Dt.TranslationItem SelectedManipulation
        {
            get { return _SelectedManipulation; }
            set
            {
                _SelectedManipulation = value;
                OnPropertyChanged("SelectedManipulation");
            }
        }

        /// <summary>
        /// Set to true by InitilizeManipulations before its worker starts and back to false when
        /// the worker completes; the Translation setter's worker polls it.
        /// </summary>
        Boolean LoadingTypes = false;
        /// <summary>
        /// Rebuilds the picker list on a worker thread. It holds every Manipulations value once except
        /// NumericMapping, ApplyCustom, SavedTranslationItem and those with no editor, plus one ApplyCustom entry per
        /// stored script and one SavedTranslationItem entry per saved translation. LoadingTypes
        /// stays true until the worker completes, which the Translation setter relies on.
        /// </summary>
        private void InitilizeManipulations(String payload = "")
        {
            try
            {
                

                List<Dt.TranslationItem> items = new List<Dt.TranslationItem>();

                if (ManipulationsAllowed == null)
                    ManipulationsAllowed = new ObservableCollection<Dt.TranslationItem>();

                // The picker empties at once. Entries come back only when the worker completes,
                // and not at all if any of the three loads below fails.
                ManipulationsAllowed.Clear();

                // Written on the worker and read in the completion handler; each failing section
                // appends its own line.
                String error = "";
                LoadingTypes = true;
                BackgroundWorker bw = new BackgroundWorker();

                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;
                String processID = Guid.NewGuid().ToString();
                Events.OpenStatusEvent evt = new Events.OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Loading Translation Options",
                    Title = "Loading Translation Options"
                };
                _EventAggregator.GetEvent<Events.StatusDialogOpen>().Publish(evt);



                bw.DoWork += (s, args) =>
                {
                    try
                    {
                        // Each value once (043's names stand for its members too). The names 043
                        // gained as values of their own, after TrimItem, have no editor here.
                        foreach (Object o in PriraVik.BusinessObjects.Enums.EnumValues.Of(typeof(Dt.Manipulations)))
                        {

                            PriraVik.DataHelper.Translation.TranslationItem item = new PriraVik.DataHelper.Translation.TranslationItem();
                            item.ManipulationType = (Dt.Manipulations)o;

                            if (item.ManipulationType != Dt.Manipulations.NumericMapping && item.ManipulationType != Dt.Manipulations.ApplyCustom && item.ManipulationType != Dt.Manipulations.SavedTranslationItem && item.ManipulationType <= Dt.Manipulations.TrimItem)
                            {

                                items.Add(item);
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                        error = "Error: " + ex.Message.ToString() + "\n";
                    }
                    try
                    {
                        // Adds one ApplyCustom entry per stored script, carrying its name and
                        // UniqueID.
                        foreach (PriraVik.DataHelper.Translation.CustomTranslation ct in LoadScriptedTranslations())
                        {

                            PriraVik.DataHelper.Translation.TranslationItem item = new PriraVik.DataHelper.Translation.TranslationItem();
                            item.ManipulationType = Dt.Manipulations.ApplyCustom;
                            Dt.CustomScriptMapping cm = new PriraVik.DataHelper.Translation.CustomScriptMapping();
                            cm.Name = ct.Name; cm.UniqueID = ct.UniqueID;
                            item.SetObject(cm);

                            items.Add(item);

                        }
                    }
                    catch (Exception ex)
                    {
                        error = error + "Error: " + ex.Message.ToString() + "\n";
                    }

                    try
                    {
                        PriraVik.Client.Infrastructure.DataProviders.ISavedTranslations database = _Container.Resolve<PriraVik.Client.Infrastructure.DataProviders.ISavedTranslations>();
                        System.Collections.Generic.List<Dt.SavedTranslation> avaliableTranslations = database.LoadTranslations();

                        foreach (PriraVik.DataHelper.Translation.SavedTranslation st in avaliableTranslations)
                        {
                            PriraVik.DataHelper.Translation.TranslationItem item = new PriraVik.DataHelper.Translation.TranslationItem();
                            item.ManipulationType = Dt.Manipulations.SavedTranslationItem;
                            PriraVik.DataHelper.Translation.SavedTranslationSetting set = new PriraVik.DataHelper.Translation.SavedTranslationSetting();
                            // A translation without a database id gets a negative placeholder id,
                            // which EditMappedTranslation rejects with an error message.
                            if (st.DatabaseID.HasValue)
                                set.DatabaseID = st.DatabaseID.Value;
                            else
                                set.DatabaseID = -42;
                            set.TranslationGUID = st.TranslationGUID;
                            set.TranslationName = st.TranslationName;
                            item.SetObject(set);
                            items.Add(item);
                        }

                    }
                    catch (Exception ex)
                    {

                        error = error + "Error: " + ex.Message.ToString();
                    }



                };
                // Runs on the starting thread's context after the worker finishes. On any error
                // the picker stays empty and all collected errors are shown in one message.
                bw.RunWorkerCompleted += (s, args) =>
                {
                    _EventAggregator.GetEvent<Events.StatusDialogCanceled>().Publish(new Events.StatusCancel() { JobGUID = processID });

                    if (error != null && error.Length > 0)
                    {
                        Message m1 = new Message { Title = "Load Error", MessageContents = error };
                        _EventAggregator.GetEvent<Events.DisplayMessageEvent>().Publish(m1);
                    }
                    else
                    {
                        // Entries are sorted by TranslationName and added in that order, then the
                        // picker starts on the NoManipulation entry.
                        foreach (Dt.TranslationItem o in (from k in items orderby k.TranslationName select k))
                        {
                            ManipulationsAllowed.Add(o);
                        }

                        SelectedManipulation = ManipulationsAllowed.Single(k => k.ManipulationType == Dt.Manipulations.NoManipulation);
                    }

                    LoadingTypes = false;
                };

                bw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // Clearing the flag here keeps the Translation setter from polling without end
                // when setup fails before the worker starts.
                LoadingTypes = false;



            }

        }

        /// <summary>
        /// Reads every system-level CustomTranslation setting file through the settings store and
        /// returns them in a new list. A missing container or store gives an empty list.
        /// InitilizeManipulations calls this on its worker thread.
        /// </summary>
        private List<Dt.CustomTranslation> LoadScriptedTranslations()
        {
            List<Dt.CustomTranslation> result = new List<Dt.CustomTranslation>();
            if (_Container == null)
                return new List<Dt.CustomTranslation>();
            Services.ISettingsFileStore settingStore = _Container.Resolve<Services.ISettingsFileStore>();
            if (settingStore == null)
                return new List<Dt.CustomTranslation>();
            Services.SettingFile settingFile = new Services.SettingFile();
            settingFile.ObjectSubType = typeof(Dt.CustomTranslation).FullName;
            settingFile.ObjectType = typeof(Dt.CustomTranslation).FullName;
            settingFile.UserLevel = Services.SettingFile.SaveLevel.System;

            System.Collections.Generic.List<Dt.CustomTranslation> cTs = settingStore.GetAll<Dt.CustomTranslation>(settingFile, null);
            foreach (Dt.CustomTranslation ct in cTs)
                result.Add(ct);

            return result;
        }
        #endregion //Command Methods 
    }
}
