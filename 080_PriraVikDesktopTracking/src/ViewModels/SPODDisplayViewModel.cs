/*
 * Holds a list of named files for a popup and tracks which one is selected, building the popup
 * caption from that selection. Assigning a non-empty list selects its first entry, which runs the
 * Selected setter and so updates the caption. The view model listens to its own property changes:
 * when the window state becomes FadeInFocus, FocusStart is cleared and set back after a short
 * background delay. Close hides the popup.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Tracking.Properties;
using PriraVik.Desktop.Tracking.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
namespace PriraVik.Desktop.Tracking.ViewModels
{
    /// <summary>
    /// A value type, so a default File has null Name and FileName; the Selected setter treats a
    /// null FileName as no file chosen.
    /// </summary>
    public struct File
    {
        public string Name { get; set; }
        public string FileName { get; set; }
    }
    public class SPODDisplayViewModel : PopupViewModelBase,ISPODDisplayViewModel
    {
        private List<File> _files;
        private File _selected;
        #region [ Fields ]
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;
        #endregion
        public List<File> Files
        {
            get { return _files; }
            set
            {
                _files = value;
                OnPropertyChanged("Files");
                // Only a non-null list with at least one entry picks a selection; a null or empty
                // list leaves the previous Selected and caption in place.
                if (value != null)
                    if (Files.Count > 0) Selected = Files[0];
            }
        }
        public File Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                OnPropertyChanged("Selected");
                // Because File is a struct, _selected is never null; a null FileName, as in
                // default(File), gives the generic caption. Example: Name "X" with any non-null
                // FileName gives "SPOD: X".
                if (_selected.FileName == null)
                    base.Caption = "View SPOD(s)";
                else
                    base.Caption = "SPOD: " + _selected.Name;
            }
        }
        /// <summary>
        /// The popup starts hidden; handling its own PropertyChanged lets window state changes
        /// drive the focus reset below.
        /// </summary>
        public SPODDisplayViewModel(ISPODView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "SPOD Results", "Tracking", "SPODResults", PopupWindowState.Hide)
        {
            this._eventaggregator = eventaggregator;
            this._container = container;
            this._logger = logger;
            this._securityRegistry = securityRegistry;
            this.PropertyChanged += _PropertyChanged;
        }
        private  RelayCommand _PrintCommand;
        public ICommand PrintCommand
        {
            get
            {
                if (this._PrintCommand == null)
                {
                    this._PrintCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                            }
                            catch (Exception)
                            {
                            }
                        },
                    param => true);
                }
                return this._PrintCommand;
            }
        }
        void _PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (base.WindowState == PopupWindowState.FadeInFocus)
                {
                    base.FocusStart = false;
                    // The worker sleeps 100 ms off the calling thread; RunWorkerCompleted then
                    // sets FocusStart back to true, so a binding sees it go false and then true
                    // shortly after the popup fades in.
                    System.ComponentModel.BackgroundWorker focus = new System.ComponentModel.BackgroundWorker();
                    focus.WorkerReportsProgress = true;
                    focus.WorkerSupportsCancellation = false;
                    focus.DoWork += (s, args) =>
                    {
                        // Just to "wait"
                        System.Threading.Thread.Sleep(100);
                    };
                    focus.RunWorkerCompleted += (s, args) =>
                    {
                        base.FocusStart = true;
                    };
                    focus.RunWorkerAsync();
                }
            }
        }
        private RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (this._CloseCommand == null)
                {
                    this._CloseCommand = new RelayCommand(
                        param =>
                        {
                            // Closing only hides the popup; Files and Selected keep their values
                            // for the next time it is shown.
                            base.WindowState = PopupWindowState.Hide;
                        },
                param => true);
                }
                return this._CloseCommand;
            }
        }
    } //End class
}
