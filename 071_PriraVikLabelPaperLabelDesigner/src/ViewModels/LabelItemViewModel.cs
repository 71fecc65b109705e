/*
 * Serves as the view model behind one label item's view. SetItem wraps a BaseLabelItem in a
 * LabelItem, and every command then publishes an aggregator event instead of changing the item
 * itself. Depending on the command, the event carries either the LabelItem wrapper or a part of
 * the underlying item (border, colors, position, rotation, font). Each command is created on its
 * first read and cached. Most commands assume Item has already been set through SetItem.
 */
using System;
using System.Windows;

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
using System.Reflection;

namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    public class LabelItemViewModel : ViewModelBase, ILabelItemViewModel, IComparable
    {
        #region constructors and destructor
        public LabelItemViewModel(ILabelItemView view, IEventAggregator eventaggregator, IUnityContainer container) :
            base(view, container, "Label View")
        {
            _eventAggregator = eventaggregator;
        }


        #endregion

        #region Interface methods 
        /// <summary>
        /// Every instance compares equal to any argument, including null or an unrelated type, so
        /// sorting by this comparison cannot order items by content.
        /// </summary>
        public int CompareTo(Object o)
        {
            return 0;
        }
        #endregion
        IEventAggregator _eventAggregator = null;


        RelayCommand _zindexCommandFront = null;
        RelayCommand _zindexCommandBack = null;
        RelayCommand _deleteCommand = null;
        LabelItem _Item = null;
        public LabelItem Item
        {
            get { return _Item; }
            set
            {
                _Item = value;
                OnPropertyChanged("Item");
            }
        }

        /// <summary>
        /// Anything that is not a BaseLabelItem is ignored and leaves Item as it was; otherwise a
        /// new wrapper replaces the old one and "Item" is raised.
        /// </summary>
        public void SetItem(Object o)
        {
            if (o is BaseLabelItem)
            {
                Item = new LabelItem(o);
            }
        }

        object _EditItem = null;
        public Object EditItem
        {
            get { return _EditItem; }
            set
            {
                _EditItem = value;
                OnPropertyChanged("EditItem");
            }
        }

        object _selectedItem = null;
        public Object SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }


        RelayCommand _editItem;
        public System.Windows.Input.ICommand EditCommand
        {

            get
            {
                if (_editItem == null)
                {
                    // The command parameter is read as text and parsed as an EditType; for
                    // example, "Border" publishes the item's Border. A null parameter or
                    // unparsable text publishes nothing.
                    _editItem = new RelayCommand(param =>
                    {
                        if (param != null)
                        {
                            string p = param.ToString();
                            EditType rt = EditType.None;
                            // Enum.TryParse also accepts numeric text; a number that matches no
                            // member falls through every case and publishes nothing.
                            if (Enum.TryParse<EditType>(p, out rt))
                            {
                                // Every case casts Item.Item to BaseLabelItem, so Item must be
                                // set, and must wrap a BaseLabelItem, before this command runs.
                                switch (rt)
                                {
                                    case EditType.Border:
                                        _eventAggregator.GetEvent<EditItemEvent>().Publish(((BaseLabelItem)Item.Item).Border);
                                        break;
                                    case EditType.Colors:
                                        _eventAggregator.GetEvent<EditItemEvent>().Publish(((BaseLabelItem)Item.Item).Colors);
                                        break;
                                    case EditType.None:
                                        break;
                                    case EditType.Item:
                                        _eventAggregator.GetEvent<EditItemEvent>().Publish((BaseLabelItem)Item.Item);
                                        break; 
                                    case EditType.Position:
                                        _eventAggregator.GetEvent<EditItemEvent>().Publish(((BaseLabelItem)Item.Item).Position);
                                        break;
                                    case EditType.Rotation:
                                        _eventAggregator.GetEvent<EditItemEvent>().Publish(((BaseLabelItem)Item.Item).Rotation);
                                        break;
                                    case EditType.Snap:
                                        // Snap goes out on SnapItemEvent rather than
                                        // EditItemEvent, yet it carries the same Position object
                                        // that Position editing sends.
                                        _eventAggregator.GetEvent<SnapItemEvent>().Publish(((BaseLabelItem)Item.Item).Position);
                                        break;
                                }
                            }
                        }
                    }, param => true);
                }
                return _editItem;
            }
        }

        RelayCommand _editFont;
        public System.Windows.Input.ICommand EditFontCommand
        {

            get
            {
                if (_editFont == null)
                {
                    _editFont = new RelayCommand(param =>
                    {
                        // The font is taken from whichever of the three types the item is, checked
                        // in this order; any other type publishes nothing.
                        if (Item.Item is TextItem)
                        {
                            _eventAggregator.GetEvent<EditItemEvent>().Publish(((TextItem)Item.Item).font);
                        }
                        else if (Item.Item is CheckItem)
                        {
                            _eventAggregator.GetEvent<EditItemEvent>().Publish(((CheckItem)Item.Item).font);
                        }
                        else if (Item.Item is Barcode)
                        {
                            _eventAggregator.GetEvent<EditItemEvent>().Publish(((Barcode)Item.Item).font);
                        }
                    }, param => {
                        // The font command is enabled only for these three item types, and the
                        // execute action depends on this gate because it does not check for a null
                        // Item itself.
                        if (Item != null && (Item.Item is TextItem || Item.Item is CheckItem || Item.Item is Barcode))
                        {
                            return true;
                        }
                        else return false;
                    });
                }
                return _editFont;
            }
        }

        RelayCommand _CloneItemCommand = null;
        public System.Windows.Input.ICommand CloneItemCommand
        {

            get
            {
                if (_CloneItemCommand == null)
                {
                    _CloneItemCommand = new RelayCommand(param =>
                    {
                        // The wrapper is published as it is; this view model makes no copy of the
                        // item.
                        _eventAggregator.GetEvent<CloneItemEvent>().Publish(Item);
                    }, param => true);
                }
                return _CloneItemCommand;
            }
        }

        public System.Windows.Input.ICommand ZIndexToBackCommand
        {

            get
            {
                if (_zindexCommandBack == null)
                {
                    _zindexCommandBack = new RelayCommand(param =>
                    {
                        // Back and front ordering are only requested here by publishing the
                        // wrapper; the z-order change itself happens in subscribers.
                        _eventAggregator.GetEvent<SendToBackEvent>().Publish(Item);
                    }, param => true);
                }
                return _zindexCommandBack;
            }
        }

        RelayCommand _SelectItemCommmand = null;
        public System.Windows.Input.ICommand SelectItemCommand
        {
            get
            {
                if (_SelectItemCommmand == null)
                {
                    _SelectItemCommmand = new RelayCommand(param =>
                        {
                            _eventAggregator.GetEvent<SelectItemEvent>().Publish(Item);
                        }, param => true);
                }
                return _SelectItemCommmand;
            }
        }

        
        public System.Windows.Input.ICommand ZIndexToFrontCommand
        {

            get
            {
                if (_zindexCommandFront == null)
                {
                    _zindexCommandFront = new RelayCommand(param =>
                    {
                        _eventAggregator.GetEvent<SendToFrontEvent>().Publish(Item);
                    }, param => true);
                }
                return _zindexCommandFront;
            }
        }

        public System.Windows.Input.ICommand DeleteCommand
        {

            get
            {
                if (_deleteCommand == null)
                {
                    _deleteCommand = new RelayCommand(param =>
                    {

                        // Nothing is removed locally; the current wrapper, which may be null if
                        // SetItem never accepted an item, is published for subscribers to handle.
                        _eventAggregator.GetEvent<DeleteItemEvent>().Publish(Item);

                    }, param => true);
                }
                return _deleteCommand;
            }
        }


    }
}
