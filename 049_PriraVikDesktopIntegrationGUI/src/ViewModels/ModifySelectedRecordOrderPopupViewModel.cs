/*
 * Backs a popup where the user picks and orders the columns shown for a set of import mappings.
 * Callers set Mappings and DisplayedItems. When WindowState changes to Opened, the PropertyChanged
 * handler rebuilds Columns from them: mapped columns keep their earlier display order, and
 * unlisted Default-type mappings are appended. MoveCommand shifts the selected column by one
 * place, and SaveCommand publishes the final order through the event aggregator and closes.
 */
namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.DataHelper.ImportTemplate;
    using PriraVik.Desktop.Integration.GUI.Events;
    using PriraVik.Desktop.Integration.GUI.Views;
    using PriraVik.Integration.Business.Models;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Input;
    /// <summary>
    /// 
    /// </summary>
    public class ModifySelectedRecordOrderPopupViewModel : PopupViewModelBase, IModifySelectedRecordOrderPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Both lists must be set before WindowState becomes Opened. If either is null at that
        /// moment, the handler leaves Columns unchanged.
        /// </summary>
        public List<ImportMapping> Mappings { get; set; }
        public List<DisplayedColumns> DisplayedItems { get; set; }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="view"></param>
        public ModifySelectedRecordOrderPopupViewModel(
            IModifySelectedRecordOrderPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger,
            IUserSecurityPermissions securityRegistry
            )
            : base(view, container, "Select Displayed Columns", "Link User Interface", "DisplayedRecordSelection")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            SelectedColumn = null;
            // Starts empty and is filled only when the popup opens.
            Columns = new ObservableCollection<DisplayedColumns>();

            // The view model listens to its own PropertyChanged, so a WindowState change can start
            // the rebuild. Dispose removes this handler.
            base.PropertyChanged +=
                new PropertyChangedEventHandler(ModifySelectedRecordOrderPopupViewModel_PropertyChanged);

        }

        public void Dispose()
        {
            try
            {
                // A new delegate instance still removes the earlier subscription, because delegate
                // equality compares the target and the method.
                base.PropertyChanged -= new PropertyChangedEventHandler(ModifySelectedRecordOrderPopupViewModel_PropertyChanged);
            }
            catch (Exception)
            {
            }
        }
        void ModifySelectedRecordOrderPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the switch to Opened rebuilds the list; other property changes and closing are
            // ignored.
            if (e.PropertyName == "WindowState")
            {
                if (this.WindowState == PopupWindowState.Opened)
                {
                    if (this.DisplayedItems == null)
                    {
                        return;
                    }
                    if (this.Mappings == null)
                    {
                        return;
                    }

                    if (this.Columns == null)
                    {
                        // Recreated only if it was set to null. Existing entries are cleared
                        // before the passes below add to it.
                        this.Columns = new ObservableCollection<DisplayedColumns>();
                    }
                    this.Columns.Clear();

                    // The first pass keeps the order of DisplayedItems and drops entries whose
                    // Path matches no mapping's DestinationPath. For example, DisplayedItems [C,
                    // A, X] with mappings to A, B and C gives [C, A].
                    foreach (DisplayedColumns item in this.DisplayedItems)
                    {
                        if (Mappings.Count(o => o.DestinationPath == item.Path) > 0)
                        {
                            this.Columns.Add(item);
                        }
                    }

                    // The second pass appends, in mapping order, each destination not yet listed,
                    // but only for Default source types. Continuing the example, B is added if its
                    // source is Default, giving [C, A, B]. Duplicate destinations add only one
                    // column.
                    foreach (ImportMapping key in this.Mappings)
                    {                       
                        if (this.Columns.Count(o => o.Path == key.DestinationPath) < 1)
                        {
                            if (key.Source.ColumnType == PriraVik.DataHelper.Translation.TranslationMappingType.Default)
                            {
                                // New columns start with Displayed set to true and take their
                                // description from the mapping.
                                this.Columns.Add(new DisplayedColumns { Displayed = true, Path = key.DestinationPath, Description = key.DestinationDescription });
                            }
                        }
               
                        
                    }

                    if (this.Columns.Count > 0)
                    {
                        // Selects the first column, so the list opens with a selection for
                        // MoveCommand to act on.
                        this.SelectedColumn = this.Columns[0];
                    }

                }
            }
        }

        private DisplayedColumns _SelectedColumn;
        public DisplayedColumns SelectedColumn
        {
            get
            {
                return _SelectedColumn;
            }
            set
            {
                _SelectedColumn = value;
                OnPropertyChanged("SelectedColumn");
            }
        }

        private ObservableCollection<DisplayedColumns> _Columns;
        public ObservableCollection<DisplayedColumns> Columns
        {
            get
            {
                return _Columns;
            }
            set
            {
                _Columns = value;
                OnPropertyChanged("Columns");
            }
        }

        private RelayCommand _MoveCommand;
        public ICommand MoveCommand
        {
            get
            {
                if (_MoveCommand == null)
                {
                    _MoveCommand = new RelayCommand(
                        param =>
                        {

                            if (SelectedColumn == null)
                            {
                                return;
                            }

                            // The move is done as Remove then Insert at the neighbouring index.
                            // Each step is an ObservableCollection change that the view is
                            // notified of.
                            int index = Columns.IndexOf(SelectedColumn);

                            // The parameter "UP" in any letter case moves up; any other value,
                            // including null, moves down.
                            if ((param != null) && param.ToString().ToUpper() == "UP")
                            {
                                // These bounds checks make moves at either end do nothing. For
                                // example, with 3 columns, index 0 cannot move up and index 2
                                // cannot move down.
                                if (index > 0)
                                {
                                    DisplayedColumns col = SelectedColumn;
                                    Columns.Remove(col);
                                    Columns.Insert(index - 1, col);
                                    // Reassigning the same item raises a SelectedColumn change
                                    // after the remove and insert, so bindings see the moved item
                                    // selected again.
                                    SelectedColumn = col;
                                }
                            }
                            else
                            {
                                if (index < Columns.Count - 1)
                                {
                                    DisplayedColumns col = SelectedColumn;
                                    Columns.Remove(col);
                                    Columns.Insert(index + 1, col);
                                    SelectedColumn = col;
                                }
                            }



                        }, param =>
                        {
                            return true;
                        });
                }
                return _MoveCommand;
            }
        }


        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        param =>
                        {
                            // Closes without publishing, so a reordering is not sent on.
                            WindowState = PopupWindowState.Closed;
                        }, param =>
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
                    _SaveCommand = new RelayCommand(
                        param =>
                        {
                            // ToList passes subscribers a new list in the current order, holding
                            // the same items with their Displayed flags, rather than the
                            // collection bound to the view. The popup then closes.
                            _EventAggregator.GetEvent<SaveSelectorOrder>().Publish(new SaveSelectorOrderPayload
                            {
                                Columns = Columns.ToList<DisplayedColumns>()
                            });
                            WindowState = PopupWindowState.Closed;
                        }, param =>
                        {
                            return true;
                        });
                }
                return _SaveCommand;
            }
        }

    }

}
