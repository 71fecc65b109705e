/*
 * Backs a popup for choosing which FSMS server the client uses. The constructor resolves
 * IFSMSServers from the container, copies its server array into Servers and preselects one, and
 * the view binds to Servers and SelectedServer. SaveCommand tests a connection to the selection
 * with TestFXRS. Only when that test passes does it write the selection back as DefaultServer on a
 * freshly resolved IFSMSServers and hide the popup; a failed test is reported through
 * DisplayMessageEvent. CancelCommand just hides the popup and leaves the stored default untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.Client.Views;
using System.Windows;
using System.Windows.Input;
using System.Security;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;

namespace PriraVik.Desktop.Client.ViewModels
{
    public interface IFSMSChangeServerPopupViewModel
    {
        
    }

    public class FSMSChangeServerPopupViewModel : PopupViewModelBase, IFSMSChangeServerPopupViewModel
    {
        #region Class Variables & Unity Dependency Injection
        private IEventAggregator _EventAggregator;  // the event processor
        private IUnityContainer _Container;         // the unity container
        private ILogger _Logger;                    // logs activity
        IUserSecurityPermissions _SecurityRegistry;
        #endregion

        #region Class Constructor
        /// <summary>
        /// The popup starts Hidden; the selection built below is what the user sees once it is
        /// shown.
        /// </summary>
        public FSMSChangeServerPopupViewModel(IFSMSChangeServerPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Select FSMS Server", "Shell", "FSMSServerSelector", PopupWindowState.Hidden)
        {

            _EventAggregator = eventaggregator;
            _Container = container;

            _Logger = logger;

            _SecurityRegistry = securityRegistry;

            // Get a list of servers to populate the server drop down box
            IFSMSServers servers = _Container.Resolve<IFSMSServers>();
            // A null server array leaves this list empty rather than null, so Servers is never
            // null after construction.
            List<FSMSServer> list = new List<FSMSServer>();
            if (servers.Servers != null)
                foreach (FSMSServer s in servers.Servers)
                    list.Add(s);

            Servers = list;
            // With no stored default the first server is preselected. With a null or empty array,
            // SelectedServer stays null.
            if (servers.DefaultServer == null) 
            { 
                if(servers.Servers != null && servers.Servers.Length > 0) SelectedServer = servers.Servers[0]; 
            }
            else
            {
                // The stored default is matched by Address and Port, not by reference, so the
                // equal entry from the list is selected. If nothing matches, FirstOrDefault yields
                // null and no server is selected.
                SelectedServer = Servers.FirstOrDefault(k => k.Address == servers.DefaultServer.Address && k.Port == servers.DefaultServer.Port);
            }
        }

        #endregion 

        #region Public Properties & Commands

        /// <summary>
        /// Holds the user's current choice; it becomes the stored default only when SaveCommand's
        /// connection test succeeds.
        /// </summary>
        private FSMSServer _DefaultServer;
        public FSMSServer SelectedServer
        {
            get { return _DefaultServer; }
            set
            {
                _DefaultServer= value;
                OnPropertyChanged("SelectedServer");
            }
        }
        private List<FSMSServer> _Servers;
        public List<FSMSServer> Servers
        {
            get { return _Servers; }
            set
            {
                _Servers = value; OnPropertyChanged("Servers");
            }
        }

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        WindowState = PopupWindowState.Hidden;
                    },
                    param =>
                    {
                        return true;
                    });
                }
                return _CancelCommand;
            }
        }

        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        // The test runs against whatever is selected at the moment Save is
                        // pressed.
                        TestFXRS f = new TestFXRS(SelectedServer);
                        try
                        {
                            if (f.Test())
                            {
                                f.Disconnect();
                                IFSMSServers s = _Container.Resolve<IFSMSServers>();
                                // The default is written only after a successful test, so an
                                // unreachable server is never stored.
                                s.DefaultServer = SelectedServer;
                                WindowState = PopupWindowState.Hidden;
                            }
                            else
                            {
                                // Throwing here sends a false test result down the same
                                // error-message path as an exception from Test itself.
                                throw new Exception("Server test failed.");
                            }
                        }
                        catch (Exception e)
                        {
                            // The popup is left open on error, so the user can pick another server
                            // and try again.
                            Message m = new Message();
                            m.Title = "FSMS Error";
                            m.MessageContents = e.Message;
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                        // Disconnect is reached whether the test passed, returned false or threw.
                        f.Disconnect();
                    },
                    param =>
                    {
                        return true;
                    });
                }
                return _SaveCommand;
            }
        }

        #endregion
    }
}
