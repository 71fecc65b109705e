/*
 * Backs the popup where a name is entered to save a mapping project, either as a new item or as a
 * clone. The popup starts collapsed. The code that opens it sets ID, Name and Clone and switches
 * WindowState to Normal, which makes the change handler pulse FocusStart. SaveCommand then
 * publishes a SavePayload through the event aggregator, clears ID and Name and collapses the
 * popup, so the next opening starts empty.
 */
#region

using System;
using System.ComponentModel;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.TranslationEditor.GUI.Events;
using PriraVik.Desktop.TranslationEditor.GUI.Views;
using Microsoft.Practices.Prism.Events;
using Unity;

#endregion

namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    public class SaveFileNamePopupViewModel : PopupViewModelBase, ISaveFileNamePopupViewModel
    {
        #region Members

        private readonly IEventAggregator _EventAggregator;
        private readonly IUnityContainer _Container;
        private readonly ILogger _Logger;
        private readonly IUserSecurityPermissions _SecurityRegistry;
        private bool _Clone;
        private string _ID;
        private string _Name;
        private RelayCommand _SaveCommand;

        #endregion Members

        #region Constructors

        /// <summary>
        /// Passes a caption, a category and a key to the base popup class, with the window
        /// collapsed. The handler is attached after the base constructor and the Clone assignment,
        /// so property changes raised during construction never reach it.
        /// </summary>
        public SaveFileNamePopupViewModel(ISaveFileNamePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Save", "Translation Mapper GUI", "SaveTranslationName", PopupWindowState.Collapsed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            Clone = false;

            PropertyChanged += new PropertyChangedEventHandler(SaveFileNamePopupViewModel_PropertyChanged);
        }

        #endregion

        #region Event Delegates

        /// <summary>
        /// Acts only when WindowState becomes Normal, that is, when the popup opens; collapsing and
        /// every other property change are ignored.
        /// </summary>
        private void SaveFileNamePopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Normal)
            {
                // FocusStart is set false at once and set back to true after a 200 ms pause on a
                // worker thread, so each opening goes through a false-then-true sequence instead
                // of keeping a true left over from an earlier opening.
                FocusStart = false;
                var worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;
                worker.DoWork +=
                  delegate(object s, DoWorkEventArgs args)
                  {
                      System.Threading.Thread.Sleep(200);
                  };

                // BackgroundWorker raises RunWorkerCompleted on the starting thread's
                // synchronization context when one exists, so when the popup is opened from the
                // WPF UI thread FocusStart is restored on that thread.
                worker.RunWorkerCompleted +=
                  delegate(object s, RunWorkerCompletedEventArgs args)
                  {
                      FocusStart = true;
                  };
                worker.RunWorkerAsync();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Represents a Clone Action (Yes)
        /// When No, this represents a New Action
        /// </summary>
        public bool Clone
        {
            get { return _Clone; }
            set
            {
                _Clone = value;
                // Only a true value changes the caption; assigning false leaves Caption as it was
                // and raises no change notification for Clone.
                if (value) Caption = "Clone Name";
            }
        }

        /// <summary>
        /// Mapping Project ID
        /// </summary>
        public string ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }

        /// <summary>
        /// The new mapping project name to save
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        #endregion

        #region Commands


        /// <summary>
        /// Save command to persist selected name.
        /// </summary>
        public System.Windows.Input.ICommand SaveCommand
        {
            get
            {
                // Created lazily on first read and reused; canExecute always returns true, so the
                // name check happens only when the command runs.
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                                                      {
                                                          // A null, empty or whitespace-only name does
                                                          // nothing: nothing is published, nothing is cleared
                                                          // and the popup stays open. For example, "  " trims
                                                          // to "" and is ignored. Otherwise the untrimmed Name
                                                          // is what is published.
                                                          if (Name != null && Name.Trim() != "")
                                                          {
                                                              var payload = new SavePayload();
                                                              payload.GUID = ID;
                                                              payload.Name = Name;
                                                              payload.Clone = Clone;
                                                              _EventAggregator.GetEvent<SaveEvent>().Publish(payload);

                                                              // Clear fields for next time we open up...
                                                              ID = "";
                                                              Name = "";
                                                              WindowState = PopupWindowState.Collapsed;
                                                          }
                                                      }, param => true);
                }

                return _SaveCommand;
            }
        }

        #endregion
    }
}
