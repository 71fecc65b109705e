/*
 * Backs a popup that asks how values should be saved on demand: which export type and, for a date
 * range, the start and end. Export and Cancel both close the window and publish a
 * SaveValuesOnDemandStatus payload built from the current selections. The two differ only in the
 * Cancel flag, so a listener gets an answer either way. DateVisible is derived from ExportType and
 * is announced again whenever ExportType changes.
 */
namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Desktop.Integration.GUI.Views;
    using PriraVik.Integration.Business;

    using Desktop.Integration.GUI.Events;
    using Desktop.Integration.GUI.Models;

    public class DemandExportSelectionPopupViewModel : PopupViewModelBase, IDemandExportSelectionPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public DemandExportSelectionPopupViewModel(IDemandExportSelectionPopupView view, IEventAggregator eventaggregator
            , IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base( view, container, "Save Values on Demand", "Link User Interface", "SaveValuesOnDemandSelectionViewModel", PopupWindowState.Close)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            this.ExportTypes = new List<EODExportTypes>();

            // Every value of EODExportTypes is offered, in the order Enum.GetValues returns them,
            // which is sorted by underlying value.
            foreach (var e in Enum.GetValues(typeof(EODExportTypes)))
            {
                this.ExportTypes.Add((EODExportTypes)e);
            }

            // Defaults to exporting everything since the last export, with the date range preset
            // to the last 24 hours ending now.
            this.ExportType = EODExportTypes.AllSinceLastExport;
            this.EndDate = DateTime.Now;
            this.StartDate = DateTime.Now.AddDays(-1);
        }

        #region Properties
        #region UniqueID
        private string _UniqueID;
        public string UniqueID
        {
            get
            {
                return this._UniqueID;
            }
            set
            {
                this._UniqueID = value;
                // Inside a setter GetCurrentMethod returns the accessor named "set_UniqueID", and
                // Substring(4) strips "set_" to give "UniqueID" as the property name; this holds
                // only while the call stays inside the setter.
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        #endregion UniqueID
        
        /// <summary>
        /// Builds a new payload on every read, so each command gets a snapshot of UniqueID,
        /// ExportType and the date range as they are when it runs.
        /// </summary>
        private SaveValuesOnDemandPayload Payload
        {
            get
            {
                return new SaveValuesOnDemandPayload()
                {
                    UniqueID = this.UniqueID
                    ,ExportType = this.ExportType
                    ,StartRange = this.StartDate 
                    ,EndRange = this.EndDate
                };
            }
        }
        #endregion Properties

        #region commands
        #region ExportCommand
        private RelayCommand _ExportCommand;
        public ICommand ExportCommand
        {
            get
            {
                if (this._ExportCommand == null)
                    this._ExportCommand = new RelayCommand((param) =>
                    {
                        // The window is closed before the payload is published; CancelCommand uses
                        // the same order.
                        this.WindowState = PopupWindowState.Close;
                        SaveValuesOnDemandPayload payload = this.Payload;
                        payload.Cancel = false;

                        this._EventAggregator.GetEvent<SaveValuesOnDemandStatus>().Publish(payload);
                    }, (param) => { return true; });

                return this._ExportCommand;
            }
        }
        #endregion ExportCommand

        #region CancelCommand
        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (this._CancelCommand == null)
                    this._CancelCommand = new RelayCommand((param) =>
                    {
                        this.WindowState = PopupWindowState.Close;
                        SaveValuesOnDemandPayload payload = this.Payload;
                        // The payload still carries the current selections; only the Cancel flag
                        // tells the listener to disregard them.
                        payload.Cancel = true;
                        
                        this._EventAggregator.GetEvent<SaveValuesOnDemandStatus>().Publish(payload);
                    }, (param) => { return true; });

                return this._CancelCommand;
            }
        }
        #endregion CancelCommand
        #endregion commands

        #region New
        #region DateVisible
        /// <summary>
        /// True only for DateRange, the one export type for which the start and end dates apply.
        /// </summary>
        public bool DateVisible
        {
            get
            {
                if (this.ExportType == EODExportTypes.DateRange)
                    return true;
                else
                    return false;
            }
        }
        #endregion DateVisible

        #region EndDate
        private DateTime _EndDate;
        public DateTime EndDate
        {
            get
            {
                return this._EndDate;
            }
            set
            {
                this._EndDate = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        #endregion EndDate

        #region StartDate
        private DateTime _StartDate;
        public DateTime StartDate
        {
            get
            {
                return this._StartDate;
            }
            set
            {
                this._StartDate = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        #endregion StartDate

        #region ExportType
        private EODExportTypes _ExportType;
        public EODExportTypes ExportType
        {
            get
            {
                return this._ExportType;
            }
            set
            {
                this._ExportType = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
                // DateVisible has no setter of its own, so its change is announced here together
                // with ExportType.
                this.OnPropertyChanged("DateVisible");
            }
        }
        #endregion ExportType

        #region ExportTypes
        /// <summary>
        /// Plain auto-property without change notification; the list is filled once in the
        /// constructor.
        /// </summary>
        public List<PriraVik.Integration.Business.EODExportTypes> ExportTypes { get; set; }
        #endregion ExportTypes

        #endregion New
    }
}
