/*
 * Lists the available profiles from Paths.Profiles in a popup and lets the user choose one to
 * open. OpenCommand publishes the chosen profile's FileName on OpenProfileEvent and hides the
 * popup. If nothing is selected, it does nothing and the popup stays open. CancelCommand clears
 * the selection and hides the popup. The list is loaded once in the constructor, and calling
 * LoadFiles again reassigns it and raises "Files".
 */
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;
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
using Paths = PriraVik.Label.PaperLabel.Paths;
using PriraVik.Label.PaperLabelDesigner.Events;


namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    public class OpenProfilePopupViewModel : PopupViewModelBase, IOpenProfilePopupViewModel
    {
        #region constructors and destructor
        public OpenProfilePopupViewModel(IOpenProfilePopupView view, IEventAggregator eventaggregator,  IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Open Profile", "Pick Ticket Designer", "OpenProfile", PopupWindowState.Hidden)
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
        LabelProfileFile _SelectedFile;
        #endregion
        #region public properties
        public LabelProfileFile SelectedFile
        {
            get { return _SelectedFile; }
            set { _SelectedFile = value; OnPropertyChanged("SelectedFile"); }
        }
        List<LabelProfileFile> _Files;
        public List<LabelProfileFile> Files
        {
            get
            {
                // With no list stored, each read returns a new empty list that is not kept.
                if (_Files == null)
                    return new List<LabelProfileFile>();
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
            // The list from Paths.Profiles is stored as it is, without a copy made here, and
            // raises "Files" through the setter.
            Files = Paths.Profiles;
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
                        // Because the selection is cleared, a later Open with no new pick does
                        // nothing until the user chooses a file again.
                        SelectedFile = null;
                        WindowState = PopupWindowState.Hidden;
                    }, param => true);
                }
                return _CancelCommand;
            }
        }

        RelayCommand _OpenCommand = null;
        public System.Windows.Input.ICommand OpenCommand
        {

            get
            {
                if (_OpenCommand == null)
                {
                    _OpenCommand = new RelayCommand(param =>
                    {
                        // CanExecute is always true, so this null check is the only thing that
                        // stops an empty selection from being opened.
                        if (SelectedFile!=null)
                        {
                            // Only the path string is sent; reading the profile is left to the
                            // event's subscribers, and the popup hides after publishing.
                            _EventAggregator.GetEvent<OpenProfileEvent>().Publish(SelectedFile.FileName);
                            WindowState = PopupWindowState.Hidden;
                        }
                    }, param => true);
                }
                return _OpenCommand;
            }
        }

        #endregion

       
    }
}
