/*
 * Backs the Save As popup: the user types a profile name, Save checks it, closes the popup and
 * publishes SaveProfileEvent with the name for whichever subscriber does the saving, and Cancel
 * just closes. The popup starts closed; when WindowState later becomes Open, a short background
 * delay runs before FocusStart is set, so focus is requested after the window has appeared. Name
 * starts as an empty string and is not cleared after a save, so reopening shows the last name
 * typed.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Label.PaperLabel;
using PriraVik.Label.PaperLabel.Encoders;
using PriraVik.Label.PaperLabelDesigner.Events;
using PriraVik.Label.PaperLabelDesigner.Models;
using PriraVik.Label.PaperLabelDesigner.ViewModels;
using PriraVik.Client.Infrastructure;
using PriraVik.Label.PaperLabelDesigner.Views;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Label.PaperLabel;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    public class SaveAsPopupViewModel : PopupViewModelBase, ISaveAsPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private RelayCommand _CancelCommand;
        private RelayCommand _SaveCommand;
        private String _Name;
        /// <summary>
        /// The base call gives the popup its title, module name and identifier and starts it in the
        /// Close state.
        /// </summary>
        public SaveAsPopupViewModel(ISaveAsPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Save As", ModuleNamez.Name, "SaveAsPickTicketDesigner", PopupWindowState.Close)
        {

            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;

            this.Name = "";
            this._SecurityRegistry = securityRegistry;
            this.PropertyChanged += SaveAsPopupViewModel_PropertyChanged;
        }

        private void SaveAsPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to a change to Open; closing and changes of other properties are
            // ignored.
            if (e.PropertyName == "WindowState" && base.WindowState == PopupWindowState.Open)
            {
                // wait for the window to open before setting focus
                BackgroundWorker windowWorker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                // The 50 ms sleep runs off the UI thread; RunWorkerCompleted is raised on the
                // starting thread when it has a synchronization context, which is where FocusStart
                // is set.
                windowWorker.DoWork += (s, args) => { System.Threading.Thread.Sleep(50); };
                windowWorker.RunWorkerCompleted += (s, args) => { FocusStart = true; };   
                windowWorker.RunWorkerAsync();
            }
        }

        public String Name
        {
            get { return (_Name); }
            set { _Name = value; OnPropertyChanged("Name"); }
        }

        /// <summary>
        /// Created on first read, reused afterwards and always executable.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand
                    (
                       param =>
                       {
                           this.WindowState = PopupWindowState.Close;
                       },
                      param => true);
                }
                return _CancelCommand;
            }
        }



        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand
                    (
                       param =>
                       {
                            // Null, empty or whitespace-only names show an error message tagged
                            // with focus id PTDSaveAsName and leave the popup open.
                            if (String.IsNullOrWhiteSpace(Name))
                            {
                                Message msgsave = new Message();
                                msgsave.Title = "Error";
                                msgsave.MessageContents = "Name must be specified to save the profile.";
                                msgsave.FocusEventGUID = "PTDSaveAsName";
                                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msgsave);
                                return;
                            }

                           // The window closes before the event goes out; the published name has
                           // every space removed and is then trimmed, so " My Label " becomes
                           // "MyLabel".
                           this.WindowState = PopupWindowState.Close;
                           _EventAggregator.GetEvent<SaveProfileEvent>().Publish(this.Name.Replace(" ", "").Trim());
                           
                       },
                      param => true);
                }
                return _SaveCommand;
            }
        }

    }
}
