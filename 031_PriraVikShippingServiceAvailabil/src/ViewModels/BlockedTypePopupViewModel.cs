/*
 * Backs a popup that edits a set of blocked values of one enum type and stores them in an XML file
 * as a list of names. The host sets ObjectType first, which fills the sorted Options list and the
 * Caption. It then sets File, which loads any names already stored there into BlockedOptions.
 * AddCommand copies the selected Option into BlockedOptions, DeleteCommand removes the value
 * passed as its parameter, SaveCommand writes BlockedOptions back to File and closes the popup,
 * and CancelCommand closes it without writing. Load failures are published as a
 * DisplayMessageEvent instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
// ReSharper disable RedundantUsingDirective
using System.Reflection.Emit;
using System.Windows;
// ReSharper restore RedundantUsingDirective
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Exceptions;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.ViewModels;
using PriraVik.Shipping.ServiceAvailability.Configuration.Views;
using System.Xml;
using System.Xml.Serialization;


namespace PriraVik.Shipping.ServiceAvailability.Configuration.ViewModels
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class BlockedTypePopupViewModel : PopupViewModelBase, IBlockedTypePopupViewModel
    {
        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="view"></param>
        /// <param name="eventaggregator"></param>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        /// <param name="securityRegistry"></param>
        // ReSharper disable once SuggestBaseTypeForParameter
        public BlockedTypePopupViewModel(IBlockedTypePopupView view, IEventAggregator eventaggregator,
                                         IUnityContainer container, ILogger logger,
                                         IUserSecurityPermissions securityRegistry)
            : base(view, container, "SCREEN Title!", "Service Availability Configuration", "SCREEN NAME CONSTANT NO MAGIC STRINGS!", PopupWindowState.Close)
        {
            // The event aggregator is kept so that Load can publish read errors as messages.
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Both lists start empty so that ObjectType, AddCommand and Load can add to them
            // before anything else has been set.
            Options = new List<Enum>();
            BlockedOptions = new ObservableCollection<Enum>();
        }
        #endregion

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private string _File;

        #region file

        public string File
        {
            get { return _File; }
            set
            {
                _File = value;
                // Inside the setter the current method is named set_File, so Substring(4) drops
                // the set_ prefix and raises the change for File; the other setters use the same
                // pattern.
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                // Load parses the stored names against ObjectType, so ObjectType must be set
                // before File. Otherwise Enum.Parse fails and Load reports the error.
                Load();
            }
        }
        #endregion file

        #region options
        /// <summary>
        /// GetOption options available for select from combobox
        /// </summary>
        public List<Enum> Options { get; set; }

        /// <summary>
        /// Holds the combobox selection that AddCommand reads through Option; null means nothing is
        /// selected, and then Add does nothing.
        /// </summary>
        private Enum _Option;

        /// <summary>
        /// Object type selected for update
        /// </summary>
        public Enum Option
        {
            get
            {
                return _Option;
            }
            set
            {
                _Option = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        #endregion options

        #region AddCommand
        RelayCommand _AddCommand;

        /// <summary>
        /// AddCommand command
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    // Adds the current selection only if it is not already blocked; Contains uses
                    // Enum equality, which matches both the type and the value. The command
                    // parameter is ignored, and the command can always execute.
                    _AddCommand = new RelayCommand(param =>
                        {
                            if (Option != null)
                            {
                                if (!BlockedOptions.Contains(Option))
                                {
                                    BlockedOptions.Add(Option);
                                }
                            }
                        },
                        param =>
                        {
                            return true;
                        });
                }
                return _AddCommand;
            }
        }
        #endregion AddCommand


        #region ObjectType
        /// <summary>
        /// ObjectType on window declaration within dialog service
        /// </summary>
        private Type _ObjectType;
        public Type ObjectType
        {
            get { return _ObjectType; }
            set
            {
                _ObjectType = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                if (value != null)
                {
                    // For example, a type whose FullName is A.B gives the caption "Edit A.B
                    // blocked items".
                    Caption = "Edit " + value.FullName + " blocked items";
                }

                if (Options == null)
                {
                    Options = new List<Enum>();
                }

                // A non-enum type adds nothing, so Options keeps its earlier contents.
                if (ObjectType != null && ObjectType.IsEnum)
                {
                    foreach (var enumval in Enum.GetValues(ObjectType))
                    {
                        Options.Add((Enum)enumval);
                    }
                    // Sorting by ToString orders the values by name rather than by number, so an
                    // enum declared as B = 0, A = 1 lists A before B. The sorted copy replaces the
                    // list reference.
                    Options = Options.OrderBy(k => k.ToString()).ToList();
                }

            }

        }
        #endregion ObjectType


        #region DeleteCommand
        RelayCommand _DeleteCommand;

        /// <summary>
        /// DeleteCommand command
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    // The parameter is the item to remove. A null or non-Enum parameter is
                    // ignored, and Remove deletes only the first entry that is equal to it.
                    _DeleteCommand = new RelayCommand(param =>
                        {
                            if (param != null)
                            {
                                if (param is Enum)
                                {
                                    Enum del = (Enum) param;
                                    BlockedOptions.Remove(del);
                                }
                            }
                        },
                        param =>
                        {
                            return true; ;
                        });
                }
                return _DeleteCommand;
            }
        }
        #endregion DeleteCommand



        private ObservableCollection<Enum> _BlockedOptions;
        /// <summary>
        /// List of blocked options
        /// </summary>
        public ObservableCollection<Enum> BlockedOptions
        {
            get
            {
                return _BlockedOptions;
            }
            set
            {
                _BlockedOptions = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        private void Save()
        {
            // Any existing file is deleted before the new one is written, so the file ends up
            // holding only the current BlockedOptions.
            if (System.IO.File.Exists(File))
            {
                System.IO.File.Delete(File);
            }

            // Each value is stored as its ToString name, the same form that Load passes back to
            // Enum.Parse.
            List<string> serialize = new List<string>();
            foreach (var item in BlockedOptions)
            {
                serialize.Add(item.ToString());
            }

            // XmlSerializer on a List<string> writes an ArrayOfString root with one string element
            // per name, the shape that Load reads back with the same List<string> type.
            XmlSerializer x = new XmlSerializer(serialize.GetType());
            using (StreamWriter sw = new StreamWriter(File))
            {
                x.Serialize(sw, serialize);
            }
        }


        /// <summary>
        /// Load from file
        /// </summary>
        private void Load()
        {
            try
            {
                // When File does not exist nothing is read, and BlockedOptions is left unchanged.
                if (System.IO.File.Exists(File))
                {
                    XmlSerializer x = new XmlSerializer(typeof(List<string>));

                    using (StreamReader r = new StreamReader(File))
                    using (XmlReader xr = XmlReader.Create(r, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        var collection = (List<string>)x.Deserialize(xr);
                        foreach (var item in collection)
                        {
                            // A name that is not a member of ObjectType throws. The catch below
                            // then reports the failed load in a message.
                            Enum e = (Enum)Enum.Parse(ObjectType, item);
                            BlockedOptions.Add(e);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether a null ObjectType, malformed XML or an unknown name, ends
                // here as a message titled Error that carries the file path and the exception
                // text. Entries parsed before the failure stay in BlockedOptions.
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message
                {
                    Title = "Error",
                    MessageContents = "Unable to read " + File + ": " + ex.Message
                });
            }
        }

        #region SaveCommand
        RelayCommand _SaveCommand;

        /// <summary>
        /// SaveCommand command
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                        {
                            // Save runs before the close, so an exception thrown while writing
                            // skips the next line and leaves WindowState unchanged.
                            Save();
                            WindowState = PopupWindowState.Close;
                        },
                        param =>
                        {
                            return true; ;
                        });
                }
                return _SaveCommand;
            }
        }
        #endregion SaveCommand

        #region CancelCommand
        RelayCommand _CancelCommand;

        /// <summary>
        /// CancelCommand command
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                        {
                            // Closing without Save leaves the file untouched, but BlockedOptions
                            // keeps any edits made in this instance.
                            WindowState = PopupWindowState.Close;
                        },
                        param =>
                        {
                            return true; ;
                        });
                }
                return _CancelCommand;
            }
        }
        #endregion CancelCommand

    }
}
