/*
 * Holds the object shown in the edit popup and keeps the popup's caption and default font in step
 * with it. Assigning EditingItem derives Caption through NameTypeConverter, hands DefaultFont to
 * Stacked and Table items, and raises a change notice. The view model also listens to its own
 * PropertyChanged, so hiding the window by any route runs the cleanup in
 * EditItemPopupViewModel_PropertyChanged. DefaultFont has to be set before EditingItem, because
 * the font is only copied when an item is assigned.
 */
using System;
using System.Text;
using System.Windows;
using System.ComponentModel;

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
using PriraVik.Imaging.Barcode;

namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    public class EditItemPopupViewModel : PopupViewModelBase, IEditItemPopupViewModel
    {
        #region constructors and destructor
        public EditItemPopupViewModel(IEditItemPopupView view, IEventAggregator eventaggregator,  IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "EditItem", ModuleNamez.Name, "PTDEditObject", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Subscribing to its own notifications means the hide handling runs however
            // WindowState reaches Hidden, not only through CloseCommand.
            PropertyChanged += EditItemPopupViewModel_PropertyChanged;
        }

        private void EditItemPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of WindowState to Hidden is handled here, and only an ImageItem that
            // is still being edited gets the byte-array swap.
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Hidden)
            {
                if (EditingItem is ImageItem)
                {
                    ImageItem m_item = (ImageItem)EditingItem;
                    // Clone produces a new array with the same bytes, so ImageBytes is given a
                    // different reference with unchanged contents; a null ImageBytes would throw
                    // here.
                    m_item.ImageBytes = (byte[])m_item.ImageBytes.Clone();
                    // Setting null goes back through the EditingItem setter, which converts a null
                    // caption and raises "EditingItem", not "WindowState", so this handler does
                    // not run again.
                    EditingItem = null;
                }
                
            }
        }

        #endregion
        #region local variables
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;
        PriraVik.Label.PaperLabel.Fontz _defaultFont;
        #endregion
        #region public properties
        /// <summary>
        /// Changing DefaultFont later does not reach an item that is already assigned; only the
        /// next EditingItem assignment copies it.
        /// </summary>
        public PaperLabel.Fontz DefaultFont
        {
            get { return _defaultFont; }
            set { _defaultFont = value; }
        }
        object _EditItem;
        public object EditingItem
        {
            get { return _EditItem; }
            set
            {
                _EditItem = value;

                NameTypeConverter nm = new NameTypeConverter();
                // The caption is whatever the converter returns for the assigned object, including
                // when that object is null while the popup closes.
                Caption = (string)nm.Convert(value, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture);


                // Only Stacked and Table receive the default font; the two types expose it under
                // differently cased members, defaultFont and DefaultFont.
                if (_EditItem is Stacked)
                {
                    ((Stacked)_EditItem).defaultFont = _defaultFont;
                }
                else if(_EditItem is Table)
                {
                    ((Table)_EditItem).DefaultFont = _defaultFont;
                }

                OnPropertyChanged("EditingItem");
            }
        }
        #endregion
        #region Commands
        RelayCommand _CloseCommand = null;
        
        public System.Windows.Input.ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(param =>
                    {
                        // The item is cleared before the window is hidden, so the hide handler
                        // then finds EditingItem null and skips the ImageItem clone on this path.
                        this.EditingItem = null;
                        this.WindowState = PopupWindowState.Hidden;
                    }, param => true);
                }
                return _CloseCommand;
            }
        }
        #endregion
    }
}
