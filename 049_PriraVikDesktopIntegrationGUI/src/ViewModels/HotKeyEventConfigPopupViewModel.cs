/*
 * A popup view model for choosing one hot key from the list that the container-resolved
 * ILinkHotKeyService loads at construction. The user's choice lives in SelectedKey. The Item
 * getter packs that choice into a HotKeyEventSettings carrying only the key's UniqueID. The Item
 * setter restores it by searching the loaded Keys, so Keys must already be filled when a saved
 * setting is applied. Name and ValidationErrors are computed from SelectedKey on every read. Show
 * asks the rest of the application to open the window by publishing this instance on the
 * OpenPopupWindow event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IO;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.HistoryTracking;
using PriraVik.Client.Infrastructure.Utility;
using PriraVik.Client.Wpf.Infrastructure;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using PriraVik.Desktop.Integration.Adapters.LinkIntegration;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.DataHelper;
using PriraVik.Client.Infrastructure.StepWizard;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public class HotKeyEventConfigPopupViewModel : PopupViewModelBase, IHotKeyEventConfigPopupViewModel, IDisposable
    {
        #region PRIVATE MEMBERS
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        #endregion
        #region CONSTRUCTOR
        /// <summary>
        /// The three strings are passed to PopupViewModelBase along with the view and container;
        /// how they are used is decided there.
        /// </summary>
        public HotKeyEventConfigPopupViewModel(IHotKeyEventConfigPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Listen for Hot Key", "Link User Interface", "RunHotKey")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // The hot key list is loaded once, here in the constructor, and is never refreshed by
            // this class.
            ILinkHotKeyService hotkeys = _Container.Resolve<ILinkHotKeyService>();
            Keys = hotkeys.Load();
        }
        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            //do nothing
        }

        #endregion
        #region PROPERTIES
        private List<HotKey> _Keys;
        /// <summary>
        /// Assigning Keys raises no PropertyChanged notification, unlike SelectedKey, so replacing
        /// the list does not itself signal a change.
        /// </summary>
        public List<HotKey> Keys
        {
            get { return _Keys; }
            set
            {
                _Keys = value;
            }
        }
        private HotKey _SelectedKey;
        public HotKey SelectedKey
        {
            get { return _SelectedKey; }
            set
            {
                _SelectedKey = value;
                // Name and ValidationErrors depend on SelectedKey but raise no notifications of
                // their own, so this one is the only change signal for them.
                OnPropertyChanged("SelectedKey");
            }
        }
        private Nullable<int> _DatabaseID;
        /// <summary>
        /// The id for this object in the database.
        /// </summary>
        public Nullable<int> DatabaseID
        {
            get
            {
                return _DatabaseID;
            }
            set
            {
                _DatabaseID = value;
            }
        }
        private Nullable<int> _EventParentID;
        /// <summary>
        /// The id for the event parent, generally last triggered event in the link.
        /// </summary>
        public Nullable<int> EventParentID
        {
            get
            {
                return _EventParentID;
            }
            set
            {
                _EventParentID = value;
            }
        }
        /// <summary>
        /// Get the Database item from this screen
        /// </summary>
        private WizardEventSubItem DatabaseItem
        {
            // Builds a fresh WizardEventSubItem from the current screen state on every read.
            // Missing IDs become -500, and the join type is always MergeEvent with item type
            // SubControl. That item type differs from the SubItemType property, which reports
            // Event.
            get
            {
                WizardEventSubItem result = new WizardEventSubItem();

                if (this.DatabaseID.HasValue)
                {
                    result.DatabaseID = this.DatabaseID.Value;
                }
                else
                {
                    // For example, an unsaved screen with DatabaseID null yields DatabaseID -500,
                    // and the same substitution applies to EventID below.
                    result.DatabaseID = -500;
                }

                if (this.EventParentID.HasValue)
                {
                    result.EventID = this.EventParentID.Value;
                }
                else
                {
                    result.EventID = -500;
                }

                result.Item = Item;
                result.Name = Name;
                result.JoinType = SubItemJoinType.MergeEvent;

                result.ItemType = SubItemType.SubControl;

                return result;
            }
        }

        /// <summary>
        /// Returns information about the object/item in its current state. In object format.
        /// </summary>
        public object Item
        {
            get
            {
                // A new settings object is created on every read; with no selection, UniqueID
                // keeps its default, which ValidationErrors reports as an error.
                HotKeyEventSettings settings = new HotKeyEventSettings();

                if (SelectedKey != null)
                    settings.UniqueID = SelectedKey.UniqueID;

                return settings;
            }
            set
            {
                if (value != null)
                {
                    // Non-null values of any other type are ignored, leaving SelectedKey
                    // unchanged.
                    if (value is HotKeyEventSettings)
                    {
                        HotKeyEventSettings settings = (HotKeyEventSettings)value;

                        // The loop does not stop at a match, so if several keys share a UniqueID
                        // the last one wins; with no match the previous selection stays.
                        foreach (HotKey key in _Keys)
                        {
                            if (key.UniqueID == settings.UniqueID)
                                SelectedKey = key;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Return the type.
        /// </summary>
        public Type ItemType
        {
            get { return typeof(HotKeyEventSettings); }
        }

        /// <summary>
        /// A name that can be displayed.
        /// </summary>
        public string Name
        {
            get
            {
                // For example, a selected key whose PrettyString is "Ctrl+F5" gives "Hot Key:
                // Ctrl+F5".
                if (SelectedKey != null)
                    return "Hot Key: " + SelectedKey.PrettyString;

                return "Hot Key";
            }
            // Assigned names are discarded; the displayed name always comes from SelectedKey.
            set { }
        }

        /// <summary>
        /// Load the view window
        /// </summary>
        public void Show()
        {
            if (this != null)
            {
                // Publishing hands this view model to whichever subscriber opens popup windows;
                // nothing here waits for the window to appear.
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
            }
        }

        /// <summary>
        /// Return the sub-item type
        /// </summary>
        public SubItemType SubItemType
        {
            get { return SubItemType.Event; }
        }


        #endregion
        #region INOTIFYDATAERRORINFO
        public string ValidationErrors
        {
            get
            {
                String errors = "";
                
                // A whitespace-only UniqueID counts as no selection; an empty result string means
                // the screen is valid.
                if (SelectedKey == null || SelectedKey.UniqueID == null || SelectedKey.UniqueID.Trim() == "")
                    errors = errors + "A hot key was not selected.";
                
                return errors;
            }
        }
        #endregion
        #region METHODS
        #endregion
    }
}
