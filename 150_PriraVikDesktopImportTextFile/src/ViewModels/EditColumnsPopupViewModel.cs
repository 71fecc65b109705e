/*
 * Backs a popup for editing an ordered list of custom column names. A caller fills it through the
 * write-only Fields property, which wraps each name in a Field inside the observable CustomFields
 * collection. The user then clears, deletes or reorders entries through relay commands, with
 * MoveUp and MoveDown acting on SelectedField. Save hides the popup and publishes the non-blank
 * names in their current order as a CustomFieldsSaveEvent, while Cancel only hides it and
 * publishes nothing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Import.TextFile.Events;
using PriraVik.Desktop.Import.TextFile.Models;
using PriraVik.Desktop.Import.TextFile.Views;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Import.TextFile.ViewModels
{
    public class EditColumnsPopupViewModel : PopupViewModelBase,
        IEditColumnsPopupViewModel
    {
       
        #region Attributes

        private IEventAggregator _EventAggregator = null;
      
        private IUnityContainer _Container = null;
        
        private ILogger _Logger = null;
       
        private IUserSecurityPermissions _SecurityRegistry = null;

        private Field _SelectedField = null;

        private ObservableCollection<Field> _CustomFields = null;

        #endregion

        
        /// <summary>
        /// The base call starts the popup in the Hide state; Save and Cancel return it there by
        /// setting WindowState.
        /// </summary>
        public EditColumnsPopupViewModel(IEditColumnsPopupView view, IEventAggregator eventaggregator,
                                         IUnityContainer container,
                                         ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Custom Column Layout", "Import Provider Delimited Text File", "CustomColumnLayout", PopupWindowState.Hide)
        {
            _EventAggregator = eventaggregator;
            
            _Container = container;
            
            _Logger = logger;
            
            _SecurityRegistry = securityRegistry;

            // Starts with an empty collection so the commands can call Clear, IndexOf and Remove
            // before Fields is ever set.
            CustomFields = new ObservableCollection<Field>();
        }

       

        #region Public Properties

        public Field SelectedField
        {
            get { return _SelectedField; }
            set
            {
                _SelectedField = value;
                // Raised so a bound view follows selection changes, including the reassignment
                // done after a move.
                OnPropertyChanged("SelectedField");
            }
        }

        
        public ObservableCollection<Field> CustomFields
        {
            get { return _CustomFields; }
            set
            {
                _CustomFields = value;
                // The Fields setter swaps in a whole new collection, so observers need this
                // notification to pick up the new instance.
                OnPropertyChanged("CustomFields");
            }
        }

        #endregion
        
        #region Commands
        
        private RelayCommand _CancelCommand = null;
        public ICommand CancelCommand
        {
            get
            {
                // Created on first access and cached, as are the commands below; the second lambda
                // keeps each one always executable.
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Only hides the popup; CustomFields keeps any unsaved edits and nothing
                        // is published.
                        WindowState = PopupWindowState.Hide;
                    },
                    param => true);
                }
                return _CancelCommand;
            }
        }

        #endregion

        #region public properties
        /// <summary>
        /// Each string becomes a new Field in a fresh collection, in list order; a null list leaves
        /// the popup with no fields.
        /// </summary>
        public List<string> Fields
        {
            set
            {
                CustomFields = new ObservableCollection<Field>();
                if (value != null)
                {
                    foreach (string f in value)
                    {
                        CustomFields.Add(new Field() { Name = f });
                    }
                }
            }
        }

        #endregion

        #region Commands
        
        private RelayCommand _SaveCommand = null;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        WindowState = PopupWindowState.Hide;

                        // Null, empty or whitespace names are dropped, so a blank row never
                        // reaches subscribers; other names pass untrimmed, in display order.
                        List<string> fields = new List<string>();
                        foreach (Field f in CustomFields)
                        {
                            if (f.Name != null && f.Name.Trim() != "")
                                fields.Add(f.Name);
                        }

                        //Save was hit, lets update the viewmodel - publish the Custom Fields 
                        this._EventAggregator.GetEvent<CustomFieldsSaveEvent>().Publish(fields);

                    },
                    param => true);
                }
                return _SaveCommand;
            }
        }

        
        private RelayCommand _ClearCommand = null;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        // Empties the collection in place; nothing is published until Save runs.
                        CustomFields.Clear();
                    },
                    param => true);
                }
                return _ClearCommand;
            }
        }

       
        private RelayCommand _DeleteCommand = null;
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand(param =>
                    {
                        // Anything other than a Field as the parameter is ignored; removing a
                        // Field not in the collection changes nothing.
                        if (param is Field)
                        {
                            Field o = (Field)param;
                            if (CustomFields != null)
                            {
                                CustomFields.Remove(o);
                            }
                        }
                    },
                    param => true);
                }
                return _DeleteCommand;
            }
        }


        private RelayCommand _MoveUpCommand = null;
        public ICommand MoveUpCommand
        {
            get
            {
                if (_MoveUpCommand == null)
                {
                    _MoveUpCommand = new RelayCommand(param =>
                    {
                        if (_SelectedField != null)
                        {
                            Field o = _SelectedField;
                            int idx = CustomFields.IndexOf(o);
                            // Excludes the first item and, since IndexOf gives -1 for a missing
                            // item, a selection no longer in the list.
                            if (idx > 0)
                            {
                                CustomFields.Remove(o);
                                // Removing first shifts later items down by one, so inserting at
                                // idx - 1 swaps with the predecessor: in [A, B, C], moving C (idx
                                // 2) gives [A, C, B].
                                CustomFields.Insert(idx - 1, o);
                                // Set again through the property so PropertyChanged fires and the
                                // moved item stays selected for repeated moves.
                                SelectedField = o;
                            }
                        }
                    },
                    param => true);
                }
                return _MoveUpCommand;
            }
        }

        
        private RelayCommand _MoveDownCommand = null;
        public ICommand MoveDownCommand
        {
            get
            {
                if (_MoveDownCommand == null)
                {
                    _MoveDownCommand = new RelayCommand(param =>
                    {
                        if (_SelectedField != null)
                        {
                            Field o = _SelectedField;
                            int idx = CustomFields.IndexOf(o);
                            // The last item, at Count - 1, cannot move down.
                            if (idx < CustomFields.Count - 1)
                            {
                                CustomFields.Remove(o);
                                // After removal the list is one shorter, so idx + 1 lands after
                                // the old next item: in [A, B, C], moving A (idx 0) gives [B, A,
                                // C].
                                CustomFields.Insert(idx + 1, o);
                                SelectedField = o;
                            }
                        }
                    },
                    param => true);
                }
                return _MoveDownCommand;
            }
        }

        #endregion

    }

    /// <summary>
    /// Each entry is its own Field so a change to Name raises PropertyChanged through BaseModel for
    /// whatever displays it.
    /// </summary>
    public class Field : BaseModel
    {
        private string _Name;
        public string Name { get { return _Name; } set { _Name = value; OnPropertyChanged("Name"); } }
    }

    
}
