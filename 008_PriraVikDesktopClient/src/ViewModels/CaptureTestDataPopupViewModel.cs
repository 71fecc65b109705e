/*
 * A popup view model holds a list of field-name and value pairs for the user to fill in, tagged by
 * a GUID string. When the popup's WindowState becomes Open, a worker waits about 200 ms and then
 * moves focus to the first item in the list. CloseCommand publishes a TestDataCapturedEvent
 * carrying the GUID and the list itself, then closes the popup. CancelCommand closes without
 * publishing anything. The file also defines the event, its payload and the SampleData item class.
 * The item class notifies changes to Focused and Value, but not to FieldName.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects;
using System.Windows;
using PriraVik.Desktop.Client.Views;
using PriraVik.Desktop.Client.Models;


namespace PriraVik.Desktop.Client.ViewModels
{
    public class CaptureTestDataPopupViewModel : PopupViewModelBase, ICaptureTestDataPopupViewModel, IDisposable
    {
        #region PRIVATE
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private List<SampleData> _SampleData;
        private String  _GUID;

	    #endregion PRIVATE

        public CaptureTestDataPopupViewModel(ICaptureTestDataPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
                                        IUserSecurityPermissions securityRegistry)
            : base(view, container, "Capture Data",
                  "Shell",
                  "CaptureTestData",
                  PopupWindowState.Close)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // The list starts empty rather than null, so the focus step and CloseCommand have a
            // list to work with until someone replaces or disposes it.
            _SampleData = new List<SampleData>();
            // GUID is set through the property, which raises PropertyChanged for "GUID"; the
            // handler ignores that. CloseCommand sends whatever GUID is held at the time it runs.
            GUID = String.Empty;
            PropertyChanged += CaptureTestDataPopupViewModel_PropertyChanged;
	    }

        public void Dispose()
        {
            // Dispose clears the list object itself, and the published payload holds that same
            // object, so a subscriber that kept the list will also see it emptied.
            PropertyChanged -= CaptureTestDataPopupViewModel_PropertyChanged;
            // The property setter accepts null, and Dispose sets it to null, so this check lets a
            // second Dispose pass.
            if (SampleData != null)
                SampleData.Clear();
            SampleData = null;
        }

        void CaptureTestDataPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of WindowState to Open sets focus; the Close set by the commands does
            // nothing here.
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Open)
            {
                BackgroundWorker bw = new BackgroundWorker();
                
                bw.DoWork += (s, args) =>
                    {
                        Thread.Sleep(200);
                    };

                bw.RunWorkerCompleted += (s, args) =>
                    {
                        // The completed handler reads the list as it is after the delay. For three
                        // items, all three are cleared and then item 0 is set, so exactly one item
                        // is focused; with an empty or null list nothing changes.
                        if (SampleData != null && SampleData.Count > 0)
                        {
                            foreach (var item in SampleData)
                            {
                                item.Focused = false;
                            }
                            SampleData[0].Focused = true;
                        }
                    };

                bw.RunWorkerAsync();
            }
        }


        #region Public Properties

        #region SampleData
        /// <summary>
        /// Gets and sets the SampleData
        /// </summary>  
        public List<SampleData> SampleData
        {
            get
            {
                return _SampleData;
            }
            set
            {
                // Replacing the list raises PropertyChanged for "SampleData", but adding or
                // editing items does not; item edits notify through each SampleData's own
                // properties.
                _SampleData = value;
                OnPropertyChanged("SampleData");
            }
        }
        #endregion


        #region GUID
        /// <summary>
        /// Gets and sets the GUID
        /// </summary>  
        public String GUID
        {
            get
            {
                return _GUID;
            }
            set
            {
                _GUID = value;
                OnPropertyChanged("GUID");
            }
        }
        #endregion



        #endregion Public Properties

        #region COMMAND

        #region CloseCommand

        RelayCommand _CloseCommand = null;

        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand
                        (param =>
                        {
                            // The payload gets a reference to the live list, not a copy, so later
                            // changes to the list show in what subscribers received.
                            TestDataCapturedPayload payload = new TestDataCapturedPayload();
                            payload.GUID = GUID;
                            payload.SampleData = SampleData;
                            _EventAggregator.GetEvent<TestDataCapturedEvent>().Publish(payload);

                            WindowState = PopupWindowState.Close;
                        },
                        param => true);
                }
                return _CloseCommand;
            }
        }
        #endregion

        #region CancelCommand

        RelayCommand _CancelCommand = null;

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand
                        (param =>
                        {
                            // Cancel closes the popup without publishing, so no subscriber hears
                            // about the data entered.
                            WindowState = PopupWindowState.Close;
                        },
                        param => true);
                }
                return _CancelCommand;
            }
        }
        #endregion

        #endregion
    }
    /// <summary>
    /// This is a Prism aggregator event; subscribers obtain it with
    /// GetEvent&lt;TestDataCapturedEvent&gt;() and receive the payload that CloseCommand publishes.
    /// </summary>
    public class TestDataCapturedEvent : CompositePresentationEvent<TestDataCapturedPayload>
    {
    }
    public class TestDataCapturedPayload   
    {
        public String GUID { get; set; }
        public List<SampleData> SampleData { get; set; }
    }

    public class SampleData : BaseNotificationModel
    {
        #region Constructors

        public SampleData()
        {
            // Both strings start empty rather than null. Value is assigned through its property,
            // so it also raises a change notification.
            FieldName = String.Empty;
            Value = String.Empty;
        }

        #endregion Constructors

        #region Public Properties

        #region FieldName
        /// <summary>
        /// Gets and sets the FieldName
        /// </summary>  
        public String FieldName { get; set; }
        #endregion

        #region Focused
        /// <summary>
        /// Focused is the flag the popup's open handler uses to mark the one item that should take
        /// focus.
        /// </summary>
        private bool _Focused;
        /// <summary>
        /// Gets and sets the Focused
        /// </summary>  
        public bool Focused
        {
            get
            {
                return _Focused;
            }
            set
            {
                _Focused = value;
                OnPropertyChanged("Focused");
            }
        }
        #endregion

        #region Value
        private String _Value;
        /// <summary>
        /// Gets and sets the Value
        /// </summary>  
        public String Value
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
        #endregion



        #endregion Public Properties
    }
}
