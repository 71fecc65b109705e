/*
 * Backs a popup that lists saved label profiles and deletes the chosen one after a yes/no
 * confirmation. The constructor fills Files from Paths.Profiles and starts the popup hidden.
 * CancelCommand clears the selection and hides the popup again. DeleteCommand shows a DialogBox on
 * a BackgroundWorker, using a DialogBoxService resolved from the Unity container, and on
 * completion calls DeleteProfile only for a Yes answer. DeleteProfile removes the file, announces
 * it with DeleteProfileEvent, reloads Files, and reports any failure through DisplayMessageEvent
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Label.PaperLabel;
using Paths = PriraVik.Label.PaperLabel.Paths;
using PriraVik.Label.PaperLabelDesigner.Models;
using PriraVik.Label.PaperLabelDesigner.Views;
using System.ComponentModel;
using System.IO;

namespace PriraVik.Label.PaperLabelDesigner.ViewModels {
    public class DeleteProfilePopupViewModel : PopupViewModelBase, IDeleteProfilePopupViewModel {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry; 
        private LabelProfileFile _SelectedFile;
        private List<LabelProfileFile> _Files;

        public DeleteProfilePopupViewModel(IDeleteProfilePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Delete Profile", ModuleNamez.Name, "PTD_DeleteProfile",
                PopupWindowState.Hidden) {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            LoadFiles();
        }
        public LabelProfileFile SelectedFile {
            get { return _SelectedFile; }
            set {
                _SelectedFile = value;
                OnPropertyChanged("SelectedFile");
            }
        }
        /// <summary>
        /// Never returns null: while _Files is unset, each read returns a new empty list, so
        /// anything added to that list is not kept.
        /// </summary>
        public List<LabelProfileFile> Files {
            get {
                if (_Files == null)
                    return new List<LabelProfileFile>();
                else
                    return _Files;
            }
            set {
                _Files = value;
                OnPropertyChanged("Files");
            }
        }
        public void LoadFiles() {
            // Assigning through the Files setter raises PropertyChanged, so a bound list refreshes
            // after every reload, including the reload DeleteProfile runs.
            Files = Paths.Profiles;
        }
        private RelayCommand _CancelCommand;
        public ICommand CancelCommand {
            get {
                if (_CancelCommand == null) {
                    _CancelCommand = new RelayCommand(param => {
                        // Clearing SelectedFile before hiding means no earlier choice stays
                        // selected once the popup is hidden.
                        this.SelectedFile = null;
                        this.WindowState = PopupWindowState.Hidden;
                    },
                     param => {
                         return true;
                     });
                }
                return _CancelCommand;
            }
        }
        private RelayCommand _DeleteCommand;
        public ICommand DeleteCommand {
            get {
                if (_DeleteCommand == null) {
                    _DeleteCommand = new RelayCommand(param => {
                        if (this.SelectedFile != null) {
                            // If the file no longer exists on disk, the command ends silently: no
                            // dialog is shown and Files is left as it is.
                            if (!File.Exists(SelectedFile.FileName)) {
                                return;    
                            }
                            DialogBox db = new DialogBox();
                            db.Title = "Delete?";
                            db.Message = "Do you wish to delete the profile " + SelectedFile.Name + "?";
                            db.Buttons.Yes = true;
                            db.Buttons.No = true;
                            // Starts as Canceled, so if resolving the service or Show throws
                            // inside DoWork, the completion handler sees no Yes and deletes
                            // nothing.
                            DialogBoxStatus result = DialogBoxStatus.Canceled;
                            // The selection is captured at click time, so the completion handler
                            // deletes that profile even if SelectedFile changes while the dialog
                            // is open.
                            var fileToDelete = SelectedFile;
                            var bw = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                            bw.DoWork += (s, args) => {
                                var service = _Container.Resolve<PriraVik.Client.Infrastructure.Services.DialogBoxService>();
                                result = service.Show(db);
                            };
                            // RunWorkerCompleted is raised through the synchronization context of
                            // the thread that called RunWorkerAsync, so a command started from the
                            // UI runs DeleteProfile and the Files reload on the UI thread.
                            bw.RunWorkerCompleted += (s, args) => {
                                if(result == DialogBoxStatus.Yes) {
                                    this.DeleteProfile(fileToDelete);
                                }
                            };
                            bw.RunWorkerAsync();
                        }
                    },
                        param => {
                            return true;
                        });
                }
                return _DeleteCommand;
            }            
        }
        #region privates
        private bool DeleteProfile(LabelProfileFile profile) {
            // Existence is checked again because the file may have gone while the dialog was open.
            // A missing file returns false and shows no message.
            if (File.Exists(profile.FileName)) {
                try {
                    File.Delete(profile.FileName);
                    // Subscribers receive only the profile name, published after the file is
                    // removed and before the list reloads.
                    _EventAggregator.GetEvent<DeleteProfileEvent>().Publish(profile.Name);
                    this.LoadFiles();
                    return true;
                } catch (Exception ex) {
                    Message m = new Message() { Title = "Error", MessageContents = "Error deleting profile " + profile.Name + ": " + ex.Message };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                    return false;
                }
            }
            else {
                return false;
            }
        }
        #endregion
    }
}
