/*
 * Represents one menu entry whose settable fields notify bindings through the base class's
 * OnPropertyChanged. The constructor wires OpenCommand to openModule, which asks the shared
 * IApplicationCommands to open a view identified by Name and ViewType. When CICLoginRequired is
 * true and a container has been set, openModule first shows a password box service on a background
 * worker and opens the view only if that service returns true. Clone builds a new entry around the
 * same commands object and copies its display and security fields.
 */
using System;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using Unity;
using PriraVik.Client.Infrastructure;
using System.ComponentModel;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Commands;

namespace PriraVik.Desktop.Client.ViewModels
{
    public class MenuItemViewModel : BaseViewModel
    {
        #region Private Members        
        /// <summary>
        /// Read only by openModule; while it is null the password step is skipped, whatever
        /// CICLoginRequired says.
        /// </summary>
        private IUnityContainer _container;
        private ICommand _openCommand;
        private string _CommandParameter = null;
        private string _SecurityKey = null;
        private bool _CICLoginRequired = false;
        private MenuType _menuType;
        private BitmapFrame _image;
        private string _name;
        private string _description;
        /// <summary>
        /// Entries start out visible.
        /// </summary>
        private bool _IsVisible = true;
        private Type _viewType;
        private IApplicationCommands _commands;
        #endregion

        #region Public Properties
        public IUnityContainer Container { get { return _container; } set { _container = value; } }

        public bool CICLoginRequired
        {
            get { return _CICLoginRequired; }
            set
            {
                _CICLoginRequired = value;
                OnPropertyChanged("CICLoginRequired");
            }
        }
        public ICommand OpenCommand
        {
            get { return _openCommand; }
            set
            {
                _openCommand = value;
                OnPropertyChanged("OpenCommand");
            }
        }
        public MenuType MenuType
        {
            get { return _menuType; }
            set
            {
                _menuType = value;
                OnPropertyChanged("MenuType");
            }
        }

        public BitmapFrame ToolbarImage
        {
            get { return _image; }
            set
            {
                _image = value;
                OnPropertyChanged("ToolbarImage");
            }
        }

        public string CommandParameter
        {
            get { return _CommandParameter; }
            set
            {
                _CommandParameter = value;
                OnPropertyChanged("CommandParameter");
            }
        }

        public string SecurityKey
        {
            get { return _SecurityKey; }
            set
            {
                _SecurityKey = value;
                OnPropertyChanged("SecurityKey");
            }
        }

        public bool IsVisible
        {
            get { return _IsVisible; }
            set
            {
                _IsVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// CommandParameter and Container are not copied, so a clone has a null container and opens
        /// its view without the password step until Container is set; it also gets its own
        /// OpenCommand from the constructor.
        /// </summary>
        public MenuItemViewModel Clone()
        {
            MenuItemViewModel temp = new MenuItemViewModel(_commands);
            temp.CICLoginRequired = this.CICLoginRequired;            
            temp.SecurityKey = this.SecurityKey;
            temp.Description = this.Description;
            temp.IsVisible = this.IsVisible;
            temp.MenuType = this.MenuType;
            temp.Name = this.Name;
            temp.ToolbarImage = this.ToolbarImage;
            temp.ViewType = this.ViewType;
            return temp;
        }

        public Type ViewType
        {
            get
            {
                return _viewType;
            }
            set
            {
                _viewType = value;
                OnPropertyChanged("ViewType");
            }
        }

        #endregion

        #region Constructor
        public MenuItemViewModel(IApplicationCommands commands)
        {
            _commands = commands;
            // The lambda captures the constructor argument, so the command always opens views
            // through the commands object given here.
            OpenCommand = new DelegateCommand(() => { openModule(commands); });
        }
        #endregion

        #region Privaet Methods

        private void openModule(IApplicationCommands commands) 
        {
            // Both conditions must hold; with CICLoginRequired true but no container, control
            // falls to the direct open below.
            if ((CICLoginRequired == true) && (_container != null))
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;
                // Captured local: DoWork writes it on the worker thread and RunWorkerCompleted
                // reads it after DoWork has finished.
                bool status = false;
                worker.DoWork += new DoWorkEventHandler((s, args) =>
                {
                    // The service is resolved on the worker thread each time the command runs, so
                    // Show runs off the calling thread.
                    ICICPasswordBoxService service = _container.Resolve<ICICPasswordBoxService>();
                    status = service.Show();
                });

                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
                {
                    // A false result from Show leaves the view unopened.
                    if (status == true)
                    {
                        commands.OpenView(this.Name, this.ViewType);
                    }
                });

                // Returns at once; the view opens later, in the completed handler.
                worker.RunWorkerAsync();
            }
            else
            {
                // No password is needed here, so the view opens synchronously on the calling
                // thread.
                commands.OpenView(this.Name, this.ViewType);
            }

        }

        #endregion

    }
}
