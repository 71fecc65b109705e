/*
 * Backs the popup that shows a parsed transaction: a list of fields plus a field number and a
 * value. Each property setter raises a change notification so the bound view refreshes. The base
 * constructor opens the popup collapsed, and CloseCommand collapses it again without clearing any
 * of the data.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.TransEdit.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.ObjectModel;

namespace PriraVik.Desktop.TransEdit.Views
{
    /// <summary>
    /// The contract the container resolves for the parse popup, exposing the fields the view binds
    /// to.
    /// </summary>
    public interface IParseViewModel : PriraVik.Client.Infrastructure.IViewModel
    {
        ObservableCollection<Models.FSMSField> Fields { get; set; }
        int FieldNumber { get; set; }
        string Value { get; set; }
    }
    public class ParseViewModel : PriraVik.Client.Infrastructure.PopupViewModelBase, Views.IParseViewModel
    {
        public ParseViewModel(IParseView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Parsed Transaction", "TransEdit", "Transaction", PriraVik.Client.Infrastructure.PopupWindowState.Collapsed)
        {
            _eventAggregator = eventaggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        #region instance variables

        IEventAggregator _eventAggregator;
        IUnityContainer _container;
        PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _logger;
        IUserSecurityPermissions _securityRegistry;

        #endregion
        
        #region properties

        /// <summary>
        /// The setter announces only a change of the whole collection. Adding or removing items
        /// inside it is reported by ObservableCollection itself.
        /// </summary>
        public ObservableCollection<FSMSField> Fields
        {
            get
            {
                return _Fields;
            }
            set
            {
                _Fields = value;
                // The notification fires even when the same value is assigned again.
                OnPropertyChanged("Fields");
            }
        }
        private ObservableCollection<FSMSField> _Fields;

        public int FieldNumber
        {
            get
            {
                return _FieldNumber;
            }
            set
            {
                _FieldNumber = value;
                OnPropertyChanged("FieldNumber");
            }
        }
        private int _FieldNumber;
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
                OnPropertyChanged("Value");
            }
        }

        private string _Value;
        #endregion
        #region Commands

        public System.Windows.Input.ICommand CloseCommand
        {
            get
            {
                // The command is created on first read and cached, so every later read returns the
                // same instance.
                if (_CloseCommand == null)
                {
                    _CloseCommand = new PriraVik.Client.Infrastructure.RelayCommand(
                        param =>
                        {
                            // Closing only collapses the popup, so Fields, FieldNumber and Value
                            // keep their contents for the next time it is shown.
                            this.WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Collapsed;
                        },
                        param => true);
                }
                return _CloseCommand;
            }
        }
        private PriraVik.Client.Infrastructure.RelayCommand _CloseCommand;
        #endregion
    }
}
