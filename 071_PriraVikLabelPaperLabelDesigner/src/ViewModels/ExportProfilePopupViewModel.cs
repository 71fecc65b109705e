/*
 * Lists the saved profiles as selectable rows and copies the ticked ones into a folder the user
 * chooses. The constructor fills Files from Paths.Profiles. ExportCommand calls Export, which
 * shows a folder dialog and copies each selected file, asking before it overwrites one. Errors are
 * reported one file at a time through DisplayMessageEvent, and a completion message goes out only
 * if at least one copy was made. CancelCommand only hides the popup.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Input;

using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Adapters.ExceptionManagement;
using PriraVik.Client.Infrastructure.Utility;
using PriraVik.BusinessObjects.BusinessObjectsService_1_0_0;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Label.PaperLabelDesigner.Models;
using PriraVik.Label.PaperLabelDesigner.Views;
using PriraVik.Label.PaperLabel;
using MessageBoxResult = System.Windows.MessageBoxResult;
using Paths = PriraVik.Label.PaperLabel.Paths;
using System.IO;


namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    public class ExportProfilePopupViewModel : PopupViewModelBase, IExportProfilePopupViewModel
    {
        #region constructors and destructor
        public ExportProfilePopupViewModel(IExportProfilePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Export Profiles", ModuleNamez.Name, "PTDExportProfiles", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            LoadFiles();
        }


        #endregion
        #region local variables
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;
        ObservableCollection<LabelFile> _Files;
        #endregion
        #region public properties
        public ObservableCollection<LabelFile> Files
        {
            get
            {
                // With no collection stored, each read returns a new empty collection that is not
                // kept, so anything added to it is lost.
                if (_Files == null)
                    return new ObservableCollection<LabelFile>();
                return _Files;
            }
            set
            {
                _Files = value;
                OnPropertyChanged("Files");
            }
        }
        #endregion 
        #region methods
        public void LoadFiles()
        {
            // The collection is assigned first, raising "Files" once; after that the getter
            // returns the stored instance, so each Add below lands in it and raises a
            // collection-change notice.
            Files = new ObservableCollection<LabelFile>();
            foreach (var f in Paths.Profiles)
            {
                // Every row starts unticked, so nothing is exported until the user selects rows.
                Files.Add(new LabelFile() { Name = f.Name, FileName = f.FileName, CreateDate = f.lastCreate.Value, IsSelected=false });
            }
        }
        #endregion
        #region Commands
        RelayCommand _CancelCommand = null;
        public System.Windows.Input.ICommand CancelCommand
        {

            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        WindowState = PopupWindowState.Hidden;
                    }, param => true);
                }
                return _CancelCommand;
            }
        }

        RelayCommand _ExportCommand = null;
        public System.Windows.Input.ICommand ExportCommand
        {

            get
            {
                if (_ExportCommand == null)
                {
                    _ExportCommand = new RelayCommand(param =>
                    {
                        // The Files getter never yields null, so this test passes every time the
                        // command runs.
                        if (Files != null)
                        {
                            Export();
                        }
                    }, param => true);
                }
                return _ExportCommand;
            }
        }

        #endregion
        #region export implementation
        private void Export()
        {
            System.Windows.Forms.FolderBrowserDialog FBD = new System.Windows.Forms.FolderBrowserDialog();
            System.Windows.Forms.DialogResult d = FBD.ShowDialog();
            bool anyfiles = false;
            // If the dialog is cancelled, no copy is attempted, anyfiles stays false and no
            // message appears.
            if (d==System.Windows.Forms.DialogResult.OK)
            {
                // Only rows with IsSelected set are copied, in list order; each one has its own
                // try block.
                foreach (LabelFile f in Files.Where(k => k.IsSelected))
                {
                    try
                    {
                        // The destination keeps only the file name of the source path, placed in
                        // the chosen folder; for example, source …\Profiles\a.xml and folder …\Out
                        // give …\Out\a.xml.
                        string copy = FBD.SelectedPath + "\\" + System.IO.Path.GetFileName(f.FileName);
                        if (System.IO.File.Exists(copy))
                        {
                            // Answering No leaves the existing file untouched and does not count
                            // as an export.
                            if (MessageBox.Show("Do you wish to overwrite the profile " + f.Name + "?", "Confirm Overwrite", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                            {
                                System.IO.File.Copy(f.FileName, copy, true);
                                anyfiles = true;
                            }
                        }
                        else
                        {
                            // This copy has no overwrite flag; it relies on the existence check
                            // just above.
                            System.IO.File.Copy(f.FileName,copy);
                            anyfiles = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one file is reported and the loop goes on to the remaining
                        // selected files.
                        Message m1 = new Message { Title = "Error", MessageContents = "Copy Error.\n Error: " + ex.Message };
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m1);
                    }
                }
            }
            // If every copy failed or was declined, the user sees only the error messages and no
            // completion notice.
            if (anyfiles)
            {
                Message m = new Message { Title = "Export complete!", MessageContents = "Export complete!" };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }

        }


        #endregion
    }
    public class ExportProfileViewModel : BaseViewModel
    {
        /// <summary>
        /// Three states are declared; nothing in this class reads or assigns _State.
        /// </summary>
        public enum State
        {
            Open,
            Cancel,
            None
        }
        State _State;
    }
}
